// Does the application's part for the dental project import: watches a folder, resolves the
// materials of each arriving project and prints them.
using System.Collections.Concurrent;
using System.Text.Json;
using DentalDB.Base.WorkParameters.Model;
using DentalDB.ImportDP;
using DentalDB.ScanImportDP;
using log4net;
using log4net.Config;

// Exactly one argument, the folder to watch, is needed; otherwise the exit code is 1.
if (args.Length != 1)
{
    Console.WriteLine("Usage: dotnet run --project example -- <folder>");
    return 1;
}

// CreateDirectory also returns an existing folder, so the folder need not exist beforehand, and
// FullName makes the path absolute.
var folder = Directory.CreateDirectory(args[0]).FullName;
Console.WriteLine($"DP import settings: ImportId {DentalProjectImportSettings.ImportId}, " +
                  $"ForceUseDefaultMaterialFilter {DentalProjectImportSettings.ForceUseDefaultMaterialFilter}, " +
                  $"IsAbutmentMaterialImport {DentalProjectImportSettings.IsAbutmentMaterialImport}");
// BasicConfigurator sends the logging of the watcher's repository to the console.
BasicConfigurator.Configure(LogManager.GetRepository(typeof(DentalProjectFileWatcher).Assembly));

// practice.json is read from beside the built program, not from the watched folder.
var practice = JsonSerializer.Deserialize<WorkParamsInfo>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "practice.json")))!;
var resolver = new DentalProjectMaterialClassResolver(practice, new ConsoleMaterialDialog(), new PreferenceStore(folder), promptUser: true);

// Paths are queued by the event handler and consumed on the main thread, so imports and their
// console prompts run one after another.
var arrived = new BlockingCollection<string>();
using var watcher = new DentalProjectFileWatcher(folder);
watcher.ProjectArrived += (_, e) => arrived.Add(e.FullPath);
watcher.Start();

var stop = new CancellationTokenSource();
Console.CancelKeyPress += (_, e) =>
{
    // Setting Cancel keeps the process alive; cancelling the token makes the consuming loop throw
    // OperationCanceledException, which ends it with exit code 0.
    e.Cancel = true;
    stop.Cancel();
};
Console.WriteLine($"Watching {folder} for *.dentalProject files; Ctrl+C stops.");

try
{
    foreach (var path in arrived.GetConsumingEnumerable(stop.Token))
        Import(path);
}
catch (OperationCanceledException)
{
}

return 0;

// One line a tooth: tooth;materialClass;materialDisplayName;workTypeShortName
void Import(string path)
{
    Console.WriteLine($"Project {path}:");
    try
    {
        // Blank lines are skipped and int.Parse turns a tooth such as "011" into "11"; a line with
        // fewer than four fields, a non-numeric tooth or an unknown work type throws, which the
        // catch below turns into a failure of this project only.
        var teeth = File.ReadLines(path)
            .Where(line => line.Trim().Length > 0)
            .Select(line => line.Split(';'))
            .Select(fields => (int.Parse(fields[0]).ToString(), fields[1], fields[2],
                practice.WorkTypes.FirstOrDefault(workType => workType.ShortName == fields[3].Trim())
                ?? throw new InvalidDataException($"The practice has no work type '{fields[3]}'.")))
            .ToList();
        foreach (var (tooth, definition) in resolver.ResolveMaterials(practice, teeth))
            Console.WriteLine($"  tooth {tooth}: {definition.Material.ShortName} ({definition.Material.DisplayName})");
    }
    catch (Exception e)
    {
        // The failure is printed and watching continues with the next project.
        Console.WriteLine($"  import failed: {e.GetType().Name}: {e.Message}");
    }
}
