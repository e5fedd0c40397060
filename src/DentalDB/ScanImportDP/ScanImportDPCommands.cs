using System.Windows.Input;
namespace DentalDB.ScanImportDP
{
    /// <summary>
    /// Commands for the scanimport dental project.
    /// Routed commands for the dental project import notices; the controller binds a handler to
    /// each of them.
    /// The name and text are plain identifiers rather than translated labels, so the visible
    /// captions have to come from elsewhere.
    /// </summary>
    public static class ScanImportDPCommands
    {
        #region Treatment Commands

        /// <summary>
        /// Loads the selected treatment.
        /// </summary>
        public static RoutedUICommand OpenDentalProject = new RoutedUICommand("OpenProject", "OpenProject", typeof(ScanImportDPCommands));

        /// <summary>
        /// Removes the selected treatment.
        /// </summary>
        public static RoutedUICommand RemoveProject = new RoutedUICommand("RemoveProject", "RemoveProject", typeof(ScanImportDPCommands));

        /// <summary>
        /// Overrides the selected treatment.
        /// </summary>
        public static RoutedUICommand OverrideProject = new RoutedUICommand("OverrideProject", "OverrideProject", typeof(ScanImportDPCommands));

        /// <summary>
        /// Keeps the selected treatment.
        /// </summary>
        public static RoutedUICommand KeepProject = new RoutedUICommand("KeepProject", "KeepProject", typeof(ScanImportDPCommands));

        /// <summary>
        /// Resolves the conflict for the selected treatment.
        /// The command name differs from the field name; bindings use the field, so renaming the
        /// string does not affect them.
        /// </summary>
        public static RoutedUICommand ResolveConflict = new RoutedUICommand("EnrichPracticeData", "EnrichPracticeData", typeof(ScanImportDPCommands));

        /// <summary>
        /// Opens the selected treatment in the explorer.
        /// </summary>
        public static RoutedUICommand OpenDentalProjectInExplorer = new RoutedUICommand("OpenInExplorer", "OpenInExplorer", typeof(ScanImportDPCommands));

        /// <summary>
        /// Opens the selected treatment's source folder.
        /// </summary>
        public static RoutedUICommand OpenOriginProjectInExplorer = new RoutedUICommand("OpenInExplorerSourceDir", "OpenInExplorerSourceDir", typeof(ScanImportDPCommands));

        /// <summary>
        /// Shows the changes of the selected treatment.
        /// </summary>
        public static RoutedUICommand ShowChanges = new RoutedUICommand("ShowChanges", "ShowChanges", typeof(ScanImportDPCommands));

        /// <summary>
        /// Shows the selected treatment's errors.
        /// </summary>
        public static RoutedUICommand ShowErrors = new RoutedUICommand("ShowErrors", "ShowErrors", typeof(ScanImportDPCommands));
        #endregion
    }
}
