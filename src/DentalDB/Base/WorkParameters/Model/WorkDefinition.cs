using DentalDB.Base.WorkParameters.Model.Materials;
namespace DentalDB.Base.WorkParameters.Model;

/// <summary>
/// One material as it is used for a work type.
/// </summary>
public class WorkDefinition
{
    /// <summary>
    /// The short name of the material that stands for an unknown one.
    /// </summary>
    public const string UNKNOWN_MATERIAL_SHORT_NAME = "UNKNOWN";

    public Material Material { get; set; } = new();

    public static bool IsUnknownMaterialShortNameOrEmpty(string? name)
        => string.IsNullOrWhiteSpace(name) || name == UNKNOWN_MATERIAL_SHORT_NAME;
}
