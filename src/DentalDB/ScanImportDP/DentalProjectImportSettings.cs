/*
 * Supplies the dental project import's settings: id "DP" and no abutment material import.
 */
using DentalConfig;
using DentalDB.Import.Common;
namespace DentalDB.ScanImportDP
{
    public class DentalProjectImportSettings : IImportSettings
    {
        public static string ImportId => "DP";

        /// <summary>
        /// Read on each access, so a changed application setting takes effect at once.
        /// </summary>
        public static bool ForceUseDefaultMaterialFilter => Config.ApplicationSettings.DentalProjectAutoImportForceUseDefaultMaterialFilter;

        public static bool IsAbutmentMaterialImport => false;
    }
}
