/*
 * Wires the dental project routed commands into WPF and maps the base controller's generic notice
 * actions onto them. The constructor registers class-level bindings on Control, and the indexer
 * lets the base controller find the matching command for each action. Most handlers act on
 * ActiveProject: they either hand off to inherited helpers or drop the project from Projects,
 * which dismisses its notice. Every CanExecute handler always allows execution, so handlers that
 * need a project check for null themselves.
 */
using DentalDB.Import.Common;
using DentalConfig;
using System.Text;
using System.Windows.Controls;
using System.Windows.Input;
namespace DentalDB.ScanImportDP
{
    public class DentalProjectNotificationController : AImportNotificationController
    {
        /// <summary>
        /// Registers nine bindings, one for each command in ScanImportDPCommands, each pairing an
        /// Execute handler with a CanExecute handler below.
        /// </summary>
        public DentalProjectNotificationController()
        {
            // Class command bindings are static and apply to every Control. Each instance of this
            // controller adds another set, and nothing here removes them.
            // Class-level bindings on Control make these commands work on any control in any
            // window, so each binding must be registered only once per process; creating a second
            // controller adds duplicate handlers.
            CommandManager.RegisterClassCommandBinding(
                typeof(Control),
                new CommandBinding(
                    ScanImportDPCommands.OpenDentalProject,
                    ExecuteLoadTreatment,
                    CanExecuteLoadTreatment));

            CommandManager.RegisterClassCommandBinding(
                typeof(Control),
                new CommandBinding(
                    ScanImportDPCommands.RemoveProject,
                    ExecuteRemoveTreatment,
                    CanExecuteRemoveTreatment));

            CommandManager.RegisterClassCommandBinding(
                typeof(Control),
                new CommandBinding(
                    ScanImportDPCommands.OverrideProject,
                    ExecuteOverrideTreatment,
                    CanExecuteOverrideTreatment));

            CommandManager.RegisterClassCommandBinding(
                typeof(Control),
                new CommandBinding(
                    ScanImportDPCommands.KeepProject,
                    ExecuteKeepTreatment,
                    CanExecuteKeepTreatment));

            CommandManager.RegisterClassCommandBinding(
                typeof(Control),
                new CommandBinding(
                    ScanImportDPCommands.ResolveConflict,
                    ExecuteResolveConflict,
                    CanExecuteResolveConflict));

            CommandManager.RegisterClassCommandBinding(
                typeof(Control),
                new CommandBinding(
                    ScanImportDPCommands.OpenDentalProjectInExplorer,
                    ExecuteOpenInExplorer,
                    CanExecuteOpenInExplorer));

            CommandManager.RegisterClassCommandBinding(
                typeof(Control),
                new CommandBinding(
                    ScanImportDPCommands.OpenOriginProjectInExplorer,
                    ExecuteOpenInExplorerSourceDir,
                    CanExecuteOpenInExplorerSourceDir));

            CommandManager.RegisterClassCommandBinding(
                typeof(Control),
                new CommandBinding(
                    ScanImportDPCommands.ShowChanges,
                    ExecuteShowChanges,
                    CanExecuteShowChanges));

            CommandManager.RegisterClassCommandBinding(
                typeof(Control),
                new CommandBinding(
                    ScanImportDPCommands.ShowErrors,
                    ExecuteShowErrors,
                    CanExecuteShowErrors));
        }

        /// <summary>
        /// Fixed name of this import type, returned to the base controller.
        /// </summary>
        public override string ScanImportName
        {
            get { return "dental project"; }
        }

        /// <summary>
        /// Id string the base class uses for this importer; its text differs from ScanImportName.
        /// </summary>
        protected override string GetImporterId()
        {
            return "ScanImportDP";
        }

        /// <summary>
        /// Maps the generic notice actions to this plugin's commands; an action not listed here
        /// yields null, so the notice has no command for it.
        /// Actions with no dental project command give null. RemovePrac maps to RemoveProject.
        /// </summary>
        protected override ICommand this[CommandAction action]
        {
            get
            {
                ICommand cmd = null;
                switch (action)
                {
                    case CommandAction.LoadTreatment:
                        cmd = ScanImportDPCommands.OpenDentalProject;
                        break;
                    case CommandAction.OpenTreatmentInExplorer:
                        cmd = ScanImportDPCommands.OpenDentalProjectInExplorer;
                        break;
                    case CommandAction.OpenSourceTreatmentInExplorer:
                        cmd = ScanImportDPCommands.OpenOriginProjectInExplorer;
                        break;
                    case CommandAction.OverrideTreatment:
                        cmd = ScanImportDPCommands.OverrideProject;
                        break;
                    case CommandAction.RemovePrac:
                        cmd = ScanImportDPCommands.RemoveProject;
                        break;
                    case CommandAction.KeepTreatment:
                        cmd = ScanImportDPCommands.KeepProject;
                        break;
                    case CommandAction.ResolveConflict:
                        cmd = ScanImportDPCommands.ResolveConflict;
                        break;
                    case CommandAction.ShowChanges:
                        cmd = ScanImportDPCommands.ShowChanges;
                        break;
                    case CommandAction.ShowErrors:
                        cmd = ScanImportDPCommands.ShowErrors;
                        break;
                }

                return cmd;
            }
        }

        /// <summary>
        /// Hands off to the inherited LoadActiveProject; this handler does not check for an active
        /// project.
        /// </summary>
        private void ExecuteLoadTreatment(object sender, ExecutedRoutedEventArgs e)
        {
            LoadActiveProject();
        }

        /// <summary>
        /// Always enabled; handlers that need a project check ActiveProject themselves and do
        /// nothing when it is null.
        /// </summary>
        private void CanExecuteLoadTreatment(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Here, removing the project from Projects only dismisses its notice; this handler does
        /// nothing else with the project.
        /// </summary>
        private void ExecuteRemoveTreatment(object sender, ExecutedRoutedEventArgs e)
        {
            ImportInfo p = ActiveProject;
            if (p is null) return;
            
            Projects.Remove(p);
        }

        private void CanExecuteRemoveTreatment(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Runs the project's conflict resolve action, if one is set, before dropping the notice,
        /// so the resolution happens while the project is still listed.
        /// </summary>
        private void ExecuteOverrideTreatment(object sender, ExecutedRoutedEventArgs e)
        {
            ImportInfo p = ActiveProject;
            if (p is null) return;
            
            if (p.ConflictResolveAction != null)
            {
                // If this throws, the project is not removed from the list.
                // Overwrite with no resolve action set only removes the notice.
                p.ConflictResolveAction();
            }

            Projects.Remove(p);
        }

        private void CanExecuteOverrideTreatment(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Within this handler, Keep has the same effect as Remove: the notice is dropped and no
        /// conflict action runs, which is what sets Keep apart from Override.
        /// </summary>
        private void ExecuteKeepTreatment(object sender, ExecutedRoutedEventArgs e)
        {
            ImportInfo p = ActiveProject;
            if (p is null) return;
            
            Projects.Remove(p);
        }

        private void CanExecuteKeepTreatment(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Hands off to the inherited ResolveConflictActiveProject.
        /// </summary>
        private void ExecuteResolveConflict(object sender, ExecutedRoutedEventArgs e)
        {
            ResolveConflictActiveProject();
        }

        private void CanExecuteResolveConflict(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Both explorer commands hand off to inherited helpers: this one for the project, the next
        /// for its origin.
        /// </summary>
        private void ExecuteOpenInExplorer(object sender, ExecutedRoutedEventArgs e)
        {
            OpenDentalProjectInExporer();
        }

        private void CanExecuteOpenInExplorer(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void ExecuteOpenInExplorerSourceDir(object sender, ExecutedRoutedEventArgs e)
        {
            OpenSourceProjectInExporer();
        }

        private void CanExecuteOpenInExplorerSourceDir(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Show changes reuses the inherited OpenFolderInExplorerAndSelectItems.
        /// </summary>
        private void ExecuteShowChanges(object sender, ExecutedRoutedEventArgs e)
        {
            OpenFolderInExplorerAndSelectItems();
        }

        private void CanExecuteShowChanges(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Builds the message from the error text, a blank line, and then the translated source
        /// folder line with OriginProjectPath filled in; the title is translated with the project
        /// id. Without an active project nothing is shown.
        /// </summary>
        private void ExecuteShowErrors(object sender, ExecutedRoutedEventArgs e)
        {
            ImportInfo p = ActiveProject;
            if (p != null)
            {
                StringBuilder error = new StringBuilder();
                error.AppendLine(p.Error);
                error.AppendLine();
                error.AppendLine(ConfigBase.Translation.StringFormat("DentalDB.Import.ProjectSourceFolder", p.OriginProjectPath));
                SolverenMessageBox.Show(error.ToString(), ConfigBase.Translation.StringFormat("DentalDB.Import.ShowError.Title", p.ProjectId));
            }
        }

        /// <summary>
        /// Always enabled, so the box can also open for a project whose Error text is empty.
        /// </summary>
        private void CanExecuteShowErrors(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
    }
}
