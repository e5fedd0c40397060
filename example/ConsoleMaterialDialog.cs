/*
 * Runs the material dialog on the console: for each construction group it prints the group's
 * source material and teeth, numbers the distinct materials those teeth offer and reads a choice.
 * Choices collect in one dictionary keyed by group. An empty line at any group returns at once
 * with IsSelectionDone false and only the groups answered before it; answering every group returns
 * IsSelectionDone true.
 */
using DentalConfig;
using DentalDB.Import.Common.Model.Constructions;
using DentalDB.Import.Common.Views;

/// <summary>
/// Stands in for the application's material window: asks on the console for each group's
/// material.
/// </summary>
class ConsoleMaterialDialog : IMaterialSelectionHelper
{
    /// <summary>
    /// ShowMaterialName is true because the console lists names, never images.
    /// </summary>
    private record Selection(bool IsSelectionDone, IReadOnlyDictionary<ConstructionGroup, MaterialGroupSelection> Groups) : IMaterialSelection
    {
        public bool ShowMaterialName => true;

        public IReadOnlyDictionary<ConstructionGroup, MaterialGroupSelection> GetMaterialForGroups() => Groups;
    }

    public IMaterialSelection SelectMaterials(ConstructionContainer container, bool isMaterialFilterRequired,
        string? preferredMaterialFilter, string titleKey)
    {
        Console.WriteLine(ConfigBase.Translation.StringFormat(titleKey));
        var selections = new Dictionary<ConstructionGroup, MaterialGroupSelection>();
        foreach (var group in container.Groups)
        {
            // The group comes from this container's own Groups, so the source lookup finds a key
            // and the ! holds.
            var source = container.GetMaterialForConstructionGroup(group)!;
            Console.WriteLine($"{source.Name} ({source.DisplayName}), teeth: " +
                              string.Join(", ", group.AtomicItems.Select(tooth => $"{tooth.ToothNumber} {tooth.WorkTypeShortName}")));
            if (group.AtomicItems.Any(tooth => tooth.NoSuitableMaterialFoundProvidedFullListInstead))
                Console.WriteLine("  No suitable material found; all materials of the work type are offered instead.");
            // Teeth may offer the same material; DistinctBy keeps the first definition per short
            // name, so number n maps to materials[n - 1].
            var materials = group.AtomicItems.SelectMany(tooth => tooth.AvailableMaterials)
                .DistinctBy(definition => definition.Material.ShortName).ToList();
            for (int i = 0; i < materials.Count; i++)
                Console.WriteLine($"  {i + 1}. {materials[i].Material.ShortName} ({materials[i].Material.DisplayName})");

            while (true)
            {
                Console.Write(container.SuggestToSaveMaterialPreference
                    ? "Number (a ! after it saves the choice as preferred), empty line cancels: "
                    : "Number, empty line cancels: ");
                // ReadLine gives null at end of input, which counts as empty and cancels.
                var answer = Console.ReadLine()?.Trim();
                if (string.IsNullOrEmpty(answer))
                    return new Selection(false, selections);
                // TrimEnd drops every trailing !, so 2! and 2!! both pick the second material;
                // with three listed, 0, 4 or text fail and the prompt repeats.
                if (int.TryParse(answer.TrimEnd('!'), out int number) && number >= 1 && number <= materials.Count)
                {
                    selections[group] = new MaterialGroupSelection
                    {
                        SelectedMaterial = materials[number - 1],
                        MakeSelectedMaterialPreferred = container.SuggestToSaveMaterialPreference && answer.EndsWith('!')
                    };
                    break;
                }
            }
        }

        return new Selection(true, selections);
    }
}
