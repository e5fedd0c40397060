namespace DentalDB.Import.Common;

public static class ImportHelper
{
    /// <summary>
    /// Identifies the dental project import, e.g. as the id of its file watcher.
    /// </summary>
    public const string DENTAL_PROJECT_ID = "DentalProject";
}
