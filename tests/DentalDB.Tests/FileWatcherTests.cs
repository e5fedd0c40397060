/*
 * Drives a DentalProjectFileWatcher on a temporary folder: a project written in two parts in a
 * subfolder, a file that does not match, and a file renamed to the project extension.
 */
using System.Collections.Concurrent;
using DentalDB.ImportDP;

namespace DentalDB.Tests;

public class FileWatcherTests
{
    [Fact]
    public void ReportsEachArrivedProjectOnceWhenItsContentIsAllThere()
    {
        var dir = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(dir, "sub"));
        var arrived = new ConcurrentQueue<(string, long)>();
        using var watcher = new DentalProjectFileWatcher(dir);
        watcher.ProjectArrived += (_, e) => arrived.Enqueue((e.FullPath, new FileInfo(e.FullPath).Length));
        watcher.Start();

        var written = Path.Combine(dir, "sub", "a.dentalProject");
        using (var stream = File.Create(written))
        {
            stream.Write(new byte[10]);
            stream.Flush();
            // Expects no report between the two writes, so the length seen must be 20.
            Thread.Sleep(500);
            stream.Write(new byte[10]);
        }
        File.WriteAllText(Path.Combine(dir, "notes.txt"), "not a project");
        File.WriteAllText(Path.Combine(dir, "b.tmp"), "renamed");
        var renamed = Path.Combine(dir, "b.dentalProject");
        File.Move(Path.Combine(dir, "b.tmp"), renamed);
        // Arrival order is not fixed, so the entries are sorted by path before comparing.
        Thread.Sleep(3000);

        // The renamed file holds "renamed", 7 bytes; the text file never matches and so is never
        // reported.
        Assert.Equal([(renamed, 7L), (written, 20L)], arrived.OrderBy(entry => entry.Item1));
        Directory.Delete(dir, true);
    }
}
