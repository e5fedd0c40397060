using System.Collections.Generic;
using DentalDB.Base.WorkParameters.Model;
namespace DentalDB.Import.Common.Model.Constructions;

/// <summary>
/// A tooth whose material the user is asked for.
/// </summary>
public class ToothConstruction(int toothNumber, string workTypeShortName)
{
    public int ToothNumber { get; } = toothNumber;

    public string WorkTypeShortName { get; } = workTypeShortName;

    public IReadOnlyList<WorkDefinition> AvailableMaterials { get; init; } = [];

    public bool NoSuitableMaterialFoundProvidedFullListInstead { get; init; }

    public object? Tag { get; init; }
}
