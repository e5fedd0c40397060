using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Enumeration;
using log4net;
using Timer = System.Timers.Timer;
namespace DentalDB.Import.Common;

/// <summary>
/// Watches a folder for arriving project files and reports each one once, with its full path,
/// when its content is all there.
/// </summary>
public abstract class AProjectFileWatcher<TArgs> : IDisposable where TArgs : ProjectArrivedEventArgs, new()
{
    /// <summary>
    /// A file copied in raises Created before it is written, so a file is reported only after
    /// this long without a write to it.
    /// </summary>
    private const double QuietMilliseconds = 1000;

    private readonly FileSystemWatcher _watcher;
    private readonly Dictionary<string, Timer> _pending = new();

    /// <param name="synchronizingObject">Marshals the events onto its thread, or null.</param>
    protected AProjectFileWatcher(string watcherId, string baseWatchDir, string fileFilter,
        bool includeSubdirectories, ISynchronizeInvoke? synchronizingObject)
    {
        Logger = LogManager.GetLogger(typeof(AProjectFileWatcher<TArgs>).Assembly, watcherId);
        _watcher = new FileSystemWatcher(baseWatchDir, fileFilter)
        {
            IncludeSubdirectories = includeSubdirectories,
            SynchronizingObject = synchronizingObject,
            NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite | NotifyFilters.Size
        };
        _watcher.Created += (_, e) => Arrived(e.FullPath);
        _watcher.Renamed += (_, e) => Arrived(e.FullPath);
        _watcher.Changed += (_, e) => Wait(e.FullPath);
    }

    protected ILog Logger { get; }

    public event EventHandler<TArgs>? ProjectArrived;

    public void Start() => _watcher.EnableRaisingEvents = true;

    private void Arrived(string fullPath)
    {
        // A rename is raised when either name matches; only a matching new name has arrived.
        if (!FileSystemName.MatchesSimpleExpression(_watcher.Filter, Path.GetFileName(fullPath)))
            return;

        lock (_pending)
        {
            if (!_pending.ContainsKey(fullPath))
            {
                var timer = new Timer(QuietMilliseconds) { AutoReset = false, SynchronizingObject = _watcher.SynchronizingObject };
                timer.Elapsed += (_, _) => Report(fullPath);
                _pending[fullPath] = timer;
            }
        }

        Wait(fullPath);
    }

    /// <summary>
    /// Starts the quiet period of a file that is still arriving anew.
    /// </summary>
    private void Wait(string fullPath)
    {
        lock (_pending)
        {
            if (_pending.TryGetValue(fullPath, out var timer))
            {
                timer.Stop();
                timer.Start();
            }
        }
    }

    private void Report(string fullPath)
    {
        lock (_pending)
        {
            if (!_pending.Remove(fullPath, out var timer))
                return;
            timer.Dispose();
        }

        Logger.Debug($"Project arrived: {fullPath}");
        ProjectArrived?.Invoke(this, new TArgs { FullPath = fullPath });
    }

    public void Dispose()
    {
        _watcher.Dispose();
        lock (_pending)
        {
            foreach (var timer in _pending.Values)
                timer.Dispose();
            _pending.Clear();
        }
    }
}
