using System.Windows.Input;

namespace DentalDB.ScanImportDP
{
    /// <summary>
    /// Routed commands for the dental project import notices; the controller binds a handler to
    /// each of them.
    /// </summary>
    public static class ScanImportDPCommands
    {
        #region Treatment Commands

        /// <summary>
        /// The name and text are plain identifiers rather than translated labels, so the visible
        /// captions have to come from elsewhere.
        /// </summary>
        public static RoutedUICommand OpenDentalProject = new RoutedUICommand("OpenProject", "OpenProject", typeof(ScanImportDPCommands));
        public static RoutedUICommand RemoveProject = new RoutedUICommand("RemoveProject", "RemoveProject", typeof(ScanImportDPCommands));
        public static RoutedUICommand OverrideProject = new RoutedUICommand("OverrideProject", "OverrideProject", typeof(ScanImportDPCommands));
        public static RoutedUICommand KeepProject = new RoutedUICommand("KeepProject", "KeepProject", typeof(ScanImportDPCommands));
        /// <summary>
        /// The command name differs from the field name; bindings use the field, so renaming the
        /// string does not affect them.
        /// </summary>
        public static RoutedUICommand ResolveConflict = new RoutedUICommand("EnrichPracticeData", "EnrichPracticeData", typeof(ScanImportDPCommands));

        public static RoutedUICommand OpenDentalProjectInExplorer = new RoutedUICommand("OpenInExplorer", "OpenInExplorer", typeof(ScanImportDPCommands));
        public static RoutedUICommand OpenOriginProjectInExplorer = new RoutedUICommand("OpenInExplorerSourceDir", "OpenInExplorerSourceDir", typeof(ScanImportDPCommands));
        public static RoutedUICommand ShowChanges = new RoutedUICommand("ShowChanges", "ShowChanges", typeof(ScanImportDPCommands));
        public static RoutedUICommand ShowErrors = new RoutedUICommand("ShowErrors", "ShowErrors", typeof(ScanImportDPCommands));
        #endregion
    }
}
