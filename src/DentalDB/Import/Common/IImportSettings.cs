namespace DentalDB.Import.Common;

/// <summary>
/// The settings of one scan import.
/// </summary>
public interface IImportSettings
{
    static abstract string ImportId { get; }

    static abstract bool ForceUseDefaultMaterialFilter { get; }

    static abstract bool IsAbutmentMaterialImport { get; }
}
