using System.Text;
using System.Windows.Input;
using DentalConfig;
using DentalDB.Import.Common;
using log4net;

namespace DentalDB.ScanImportDP
{
    public class DentalProjectNotificationController : AImportNotificationController
    {
        public DentalProjectNotificationController()
        {
            // Class-level bindings on Control make these commands work on any control in any
            // window, so each binding must be registered only once per process; creating a second
            // controller adds duplicate handlers.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.Control), new CommandBinding(ScanImportDPCommands.OpenDentalProject, new ExecutedRoutedEventHandler(ExecuteLoadTreatment), new CanExecuteRoutedEventHandler(CanExecuteLoadTreatment)));
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.Control), new CommandBinding(ScanImportDPCommands.RemoveProject, new ExecutedRoutedEventHandler(ExecuteRemoveTreatment), new CanExecuteRoutedEventHandler(CanExecuteRemoveTreatment)));
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.Control), new CommandBinding(ScanImportDPCommands.OverrideProject, new ExecutedRoutedEventHandler(ExecuteOverrideTreatment), new CanExecuteRoutedEventHandler(CanExecuteOverrideTreatment)));
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.Control), new CommandBinding(ScanImportDPCommands.KeepProject, new ExecutedRoutedEventHandler(ExecuteKeepTreatment), new CanExecuteRoutedEventHandler(CanExecuteKeepTreatment)));
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.Control), new CommandBinding(ScanImportDPCommands.ResolveConflict, new ExecutedRoutedEventHandler(ExecuteResolveConflict), new CanExecuteRoutedEventHandler(CanExecuteResolveConflict)));
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.Control), new CommandBinding(ScanImportDPCommands.OpenDentalProjectInExplorer, new ExecutedRoutedEventHandler(ExecuteOpenInExplorer), new CanExecuteRoutedEventHandler(CanExecuteOpenInExplorer)));
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.Control), new CommandBinding(ScanImportDPCommands.OpenOriginProjectInExplorer, new ExecutedRoutedEventHandler(ExecuteOpenInExplorerSourceDir), new CanExecuteRoutedEventHandler(CanExecuteOpenInExplorerSourceDir)));
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.Control), new CommandBinding(ScanImportDPCommands.ShowChanges, new ExecutedRoutedEventHandler(ExecuteShowChanges), new CanExecuteRoutedEventHandler(CanExecuteShowChanges)));
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.Control), new CommandBinding(ScanImportDPCommands.ShowErrors, new ExecutedRoutedEventHandler(ExecuteShowErrors), new CanExecuteRoutedEventHandler(CanExecuteShowErrors)));
        }

        public override string ScanImportName => "dental project";

        protected override string GetImporterId()
            => "ScanImportDP";

        /// <summary>
        /// Maps the generic notice actions to this plugin's commands; an action not listed here
        /// yields null, so the notice has no command for it.
        /// </summary>
        protected override ICommand this[CommandAction action]
        {
            get
            {
                ICommand result = null;
                switch (action)
                {
                    case CommandAction.Open:
                        result = ScanImportDPCommands.OpenDentalProject;
                        break;
                    case CommandAction.OpenDataInExplorer:
                        result = ScanImportDPCommands.OpenDentalProjectInExplorer;
                        break;
                    case CommandAction.OpenSourceDataInExplorer:
                        result = ScanImportDPCommands.OpenOriginProjectInExplorer;
                        break;
                    case CommandAction.Overwrite:
                        result = ScanImportDPCommands.OverrideProject;
                        break;
                    // Ignore maps to RemoveProject, which drops the notice without importing.
                    case CommandAction.Ignore:
                        result = ScanImportDPCommands.RemoveProject;
                        break;
                    // ForceImport maps to KeepProject, which, like Remove, only drops the notice
                    // here.
                    case CommandAction.ForceImport:
                        result = ScanImportDPCommands.KeepProject;
                        break;
                    case CommandAction.Resolve:
                        result = ScanImportDPCommands.ResolveConflict;
                        break;
                    case CommandAction.ShowChanges:
                        result = ScanImportDPCommands.ShowChanges;
                        break;
                    case CommandAction.ShowErrors:
                        result = ScanImportDPCommands.ShowErrors;
                        break;
                }
                return result;
            }
        }

        private void ExecuteLoadTreatment(object sender, ExecutedRoutedEventArgs e)
        {
            LoadActiveProject();
        }

        private void CanExecuteLoadTreatment(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enabled; the handlers themselves check for a missing active project.
            e.CanExecute = true;
        }

        /// <summary>
        /// Discards the notice for the active project; does nothing if no project is active.
        /// </summary>
        private void ExecuteRemoveTreatment(object sender, ExecutedRoutedEventArgs e)
        {
            ImportInfo info = ActiveProject;
            if (info == null)
                return;
            Projects.Remove(info);
        }

        private void CanExecuteRemoveTreatment(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void ExecuteOverrideTreatment(object sender, ExecutedRoutedEventArgs e)
        {
            ImportInfo info = ActiveProject;
            if (info == null)
                return;

            // The resolve action runs before removal so the notice stays listed if the action
            // throws.
            if (info.ConflictResolveAction != null)
            {
                // Overwrite with no resolve action set only removes the notice.
                info.ConflictResolveAction();
            }
            Projects.Remove(info);
        }

        private void CanExecuteOverrideTreatment(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Removes the notice the same way as ExecuteRemoveTreatment; the difference between keep
        /// and discard is not made here.
        /// </summary>
        private void ExecuteKeepTreatment(object sender, ExecutedRoutedEventArgs e)
        {
            ImportInfo info = ActiveProject;
            if (info == null)
                return;
            Projects.Remove(info);
        }

        private void CanExecuteKeepTreatment(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void ExecuteResolveConflict(object sender, ExecutedRoutedEventArgs e)
        {
            ResolveConflictActiveProject();
        }

        private void CanExecuteResolveConflict(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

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

        private void ExecuteShowChanges(object sender, ExecutedRoutedEventArgs e)
        {
            OpenFolderInExplorerAndSelectItems();
        }

        private void CanExecuteShowChanges(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Shows the error text, a blank line and the source folder in one message box, titled with
        /// the project id.
        /// </summary>
        private void ExecuteShowErrors(object sender, ExecutedRoutedEventArgs e)
        {
            ImportInfo info = ActiveProject;
            if (info != null)
            {
                StringBuilder sb = new StringBuilder();
                // A null Error still produces an empty first line, so the layout stays the same.
                sb.AppendLine(info.Error);
                sb.AppendLine();
                sb.AppendLine(ConfigBase.Translation.StringFormat("DentalDB.Import.ProjectSourceFolder", info.OriginProjectPath));
                SolverenMessageBox.Show(sb.ToString(), ConfigBase.Translation.StringFormat("DentalDB.Import.ShowError.Title", info.ProjectId));
            }
        }

        private void CanExecuteShowErrors(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
    }
}
