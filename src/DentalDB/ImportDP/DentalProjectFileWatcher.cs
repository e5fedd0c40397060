using DentalDB.DentalObjects;
using DentalDB.Import.Common;
using log4net;
namespace DentalDB.ImportDP
{
    /// <summary>
    /// Watches a directory for new dental projects.
    /// Watches the base directory for files matching the dental project pattern and raises
    /// project-arrived events for them.
    /// </summary>
    public class DentalProjectFileWatcher : AProjectFileWatcher<ProjectArrivedEventArgs>
    {
        /// <summary>
        /// Filter pattern handed to the base watcher, so only files ending in ".dentalProject"
        /// match; other files in the watched directory do not.
        /// Only files with this extension are reported; other scan formats need their own watcher.
        /// </summary>
        private static readonly string _wildCard = "*.dentalProject";

        /// <summary>
        /// Initializes a new instance of the <see cref="DentalProjectFileWatcher"/> class.
        /// </summary>
        /// <param name="baseWatchDir">
        /// Defines the watch directory.
        /// </param>
        public DentalProjectFileWatcher(string baseWatchDir)
          : base(
          ImportHelper.DENTAL_PROJECT_ID,
          baseWatchDir,
          _wildCard,
          true,
          null)
        {
            Logger.Debug("Initializing dentalproject file system watcher");
        }
    }
} 
