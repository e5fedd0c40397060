using System.Collections.Generic;
using System.Linq;
namespace DentalDB.Import.Common.Model.Constructions;

/// <summary>
/// The constructions whose material must be selected, grouped by their source material; equal
/// materials share a group.
/// </summary>
public class ConstructionContainer
{
    private readonly Dictionary<IMaterial, ConstructionGroup> _groups = new();

    public bool SuggestToSaveMaterialPreference { get; set; } = true;

    public bool MaterialSelectionRequired => _groups.Count > 0;

    public IReadOnlyList<ToothConstruction> Constructions => _groups.Values.SelectMany(group => group.AtomicItems).ToList();

    public IEnumerable<ConstructionGroup> Groups => _groups.Values;

    public void AddConstruction(IMaterial material, ToothConstruction construction)
    {
        if (!_groups.TryGetValue(material, out var group))
            _groups[material] = group = new ConstructionGroup();
        group.AtomicItems.Add(construction);
    }

    /// <summary>
    /// The source material of a group of this container, or null.
    /// </summary>
    public IMaterial? GetMaterialForConstructionGroup(ConstructionGroup group)
        => _groups.FirstOrDefault(entry => entry.Value == group).Key;
}
