using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Input;
namespace DentalDB.Import.Common;

/// <summary>
/// Base of an importer's notice controller: the notices shown, the one the user acts on, and the
/// actions that the importer's command handlers call on it.
/// </summary>
public abstract class AImportNotificationController
{
    /// <summary>
    /// The notices shown; the application adds one per import.
    /// </summary>
    public ObservableCollection<ImportInfo> Projects { get; } = [];

    /// <summary>
    /// The notice the user acts on, set by the notice view.
    /// </summary>
    public ImportInfo? ActiveProject { get; set; }

    public abstract string ScanImportName { get; }

    /// <summary>
    /// Asks the application, with the importer's id, to open a project (LoadTreatment) or to
    /// resolve its conflict (ResolveConflict).
    /// </summary>
    public event Action<string, CommandAction, ImportInfo>? ProjectActionRequested;

    protected abstract string GetImporterId();

    protected abstract ICommand this[CommandAction action] { get; }

    /// <summary>
    /// The command that the notice view binds for the action, or null when the importer has none.
    /// </summary>
    public ICommand? GetCommand(CommandAction action) => this[action];

    protected void LoadActiveProject() => RequestAction(CommandAction.LoadTreatment);

    protected void ResolveConflictActiveProject() => RequestAction(CommandAction.ResolveConflict);

    protected void OpenDentalProjectInExporer() => StartFileBrowser(p => $"\"{Path.GetDirectoryName(p.ProjectPath)}\"");

    protected void OpenSourceProjectInExporer() => StartFileBrowser(p => $"\"{p.OriginProjectPath}\"");

    protected void OpenFolderInExplorerAndSelectItems() => StartFileBrowser(p => $"/select,\"{p.ProjectPath}\"");

    private void RequestAction(CommandAction action)
    {
        if (ActiveProject is { } project)
            ProjectActionRequested?.Invoke(GetImporterId(), action, project);
    }

    private void StartFileBrowser(Func<ImportInfo, string> arguments)
    {
        if (ActiveProject is not { } project)
            return;
        Trace.WriteLine($"Showing the {ScanImportName} {project.ProjectId} in the file browser");
        Process.Start("explorer.exe", arguments(project));
    }
}
