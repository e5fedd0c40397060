using System.Collections.Generic;
namespace DentalDB.Import.Common.Model.Constructions;

/// <summary>
/// The constructions of one source material, about which the user is asked once.
/// </summary>
public class ConstructionGroup
{
    public List<ToothConstruction> AtomicItems { get; } = [];
}
