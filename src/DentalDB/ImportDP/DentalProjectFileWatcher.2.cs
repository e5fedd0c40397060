using DentalDB.Import.Common;
using log4net;
namespace DentalDB.ImportDP
{
    /// <summary>
    /// Watches the base directory for files matching the dental project pattern and raises
    /// project-arrived events for them.
    /// </summary>
    public class DentalProjectFileWatcher : AProjectFileWatcher<ProjectArrivedEventArgs>
    {
        /// <summary>
        /// Only files with this extension are reported; other scan formats need their own watcher.
        /// </summary>
        private static readonly string _wildCard = "*.dentalProject";

        public const string WATCHER_ID = "DentalProjectFileWatcher";

        public DentalProjectFileWatcher(string baseWatchDir)
            : base(WATCHER_ID, baseWatchDir, DentalProjectFileWatcher._wildCard, true, null)
        {
            _log.Debug("Initializing dentalproject file system watcher");
        }
    }
}
