/*
 * Tests how DentalProjectMaterialClassResolver turns (tooth, material class, display name, work
 * type) entries into work definitions, using a practice with two work types, a scripted dialog
 * that records every container it is asked about, and an in-memory store that counts saves. The
 * class-matching helper and the JSON round trip of preferences are checked as well.
 */
using System.Text.Json;
using DentalDB.Base.WorkParameters.Model;
using DentalDB.Base.WorkParameters.Model.Materials;
using DentalDB.DentalObjects.Utils;
using DentalDB.Import.Common.Model.Constructions;
using DentalDB.Import.Common.Model.Preferences;
using DentalDB.Import.Common.Views;
using DentalDB.ScanImportDP;

namespace DentalDB.Tests;

public class ResolverTests
{
    /// <summary>
    /// The display name is the short name plus " name", and the keywords are copied into a new
    /// list.
    /// </summary>
    private static WorkDefinition Definition(string shortName, string materialClass, params string[] keywords)
        => new() { Material = new Material { ShortName = shortName, DisplayName = shortName + " name", MaterialClass = materialClass, Keywords = [.. keywords] } };

    /// <summary>
    /// Crown offers one lithium disilicate and two zirconia materials, only Zr1 with the HT
    /// keyword, so a lithium disilicate crown resolves alone while a zirconia crown is ambiguous.
    /// </summary>
    private static readonly WorkType Crown = new()
    {
        ShortName = "Crown",
        UsedMaterials = [Definition("Emax", "LithiumDisilicate"), Definition("Zr1", "Zirconia", "HT"), Definition("Zr2", "Zirconia")]
    };

    /// <summary>
    /// Inlay's zirconia materials have other short names, so a Crown choice such as Zr1 is not
    /// among them.
    /// </summary>
    private static readonly WorkType Inlay = new()
    {
        ShortName = "Inlay",
        UsedMaterials = [Definition("ZrA", "Zirconia"), Definition("ZrB", "Zirconia")]
    };

    private static readonly WorkParamsInfo Practice = new() { WorkTypes = [Crown, Inlay] };

    private record Selection(bool IsSelectionDone, IReadOnlyDictionary<ConstructionGroup, MaterialGroupSelection> Groups) : IMaterialSelection
    {
        public bool ShowMaterialName => true;

        public IReadOnlyDictionary<ConstructionGroup, MaterialGroupSelection> GetMaterialForGroups() => Groups;
    }

    /// <summary>Answers each group with choose, or cancels when it is null.</summary>
    private class Dialog(Func<ConstructionGroup, MaterialGroupSelection>? choose) : IMaterialSelectionHelper
    {
        /// <summary>
        /// Every container the resolver asks about, in order, so tests can count rounds and inspect
        /// what each held.
        /// </summary>
        public readonly List<ConstructionContainer> Asked = [];

        public IMaterialSelection SelectMaterials(ConstructionContainer container, bool isMaterialFilterRequired, string? preferredMaterialFilter, string titleKey)
        {
            Asked.Add(container);
            // Without choose every group gets an empty selection and IsSelectionDone is false,
            // which acts as a cancel.
            return new Selection(choose != null, container.Groups.ToDictionary(group => group, group => choose?.Invoke(group) ?? new()));
        }
    }

    /// <summary>
    /// Hands out one shared MaterialPreferences object, so what the resolver adds is visible to the
    /// test, and only counts Persist calls.
    /// </summary>
    private class Store : IMaterialPreferenceCacheManager
    {
        public MaterialPreferences Preferences = new();
        public int Persisted;

        public MaterialPreferences GetForWorkParamsInfo(WorkParamsInfo workParamsInfo) => Preferences;

        public void Persist(MaterialPreferences materialPreferences) => Persisted++;
    }

    /// <summary>
    /// Each (tooth, class, work type) becomes a four-part entry whose display name is the class
    /// plus " name"; the two flags go to the resolver's constructor.
    /// </summary>
    private static IDictionary<string, WorkDefinition> Resolve(Dialog dialog, Store store, bool promptUser, bool fallback,
        params (string, string, WorkType)[] teeth)
        => new DentalProjectMaterialClassResolver(Practice, dialog, store, promptUser, fallback)
            .ResolveMaterials(Practice, teeth.Select(tooth => (tooth.Item1, tooth.Item2, tooth.Item2 + " name", tooth.Item3)));

    [Fact]
    public void ResolvesDirectlyAndAsksOncePerMaterialGroupSavingThePreference()
    {
        // Picks the second material of each group's first tooth and asks to save it; the
        // assertions expect that to be Zr2, the second of Crown's zirconia materials.
        var dialog = new Dialog(group => new() { SelectedMaterial = group.AtomicItems[0].AvailableMaterials[1], MakeSelectedMaterialPreferred = true });
        var store = new Store();

        // The lithium disilicate tooth matches one material and resolves without asking; the two
        // lower-case zirconia teeth share a source and form a single group.
        var result = Resolve(dialog, store, true, false, ("11", "LithiumDisilicate", Crown), ("21", "zirconia", Crown), ("22", "zirconia", Crown));

        Assert.Equal(["Emax", "Zr2", "Zr2"], new[] { "11", "21", "22" }.Select(tooth => result[tooth].Material.ShortName));
        var group = Assert.Single(Assert.Single(dialog.Asked).Groups);
        // The teeth are given as 21 and 22, yet the constructions carry 9 and 10, their Universal
        // numbers (8 + 1 and 8 + 2).
        Assert.Equal([9, 10], group.AtomicItems.Select(construction => construction.ToothNumber));
        // The preference is saved under the source name as given, lower case, and persisted once.
        Assert.Equal("Zr2", store.Preferences.GetTargetMaterial("zirconia"));
        Assert.Equal(1, store.Persisted);
    }

    [Fact]
    public void SavedPreferenceIsUsedWithoutAsking()
    {
        var store = new Store();
        // The dialog cancels if asked, so getting Zr1 shows that the saved preference was used.
        store.Preferences.AddOrUpdateMaterialPreference("Zirconia", "Zirconia", null, "Zr1", "Zr1 name", null, null);

        var result = Resolve(new Dialog(null), store, true, false, ("11", "Zirconia", Crown));

        Assert.Equal("Zr1", result["11"].Material.ShortName);
    }

    [Fact]
    public void TeethWhoseWorkTypeLacksTheChoiceAreAskedAgainUntilNoProgress()
    {
        // Every answer is Zr1, which fits the crown, but Inlay has no Zr1, so that tooth stays
        // open.
        var dialog = new Dialog(group => new() { SelectedMaterial = Crown.UsedMaterials[1] });
        var teeth = new[] { ("11", "Zirconia", Crown), ("21", "Zirconia", Inlay) };

        Assert.Throws<AmbiguousMaterialException>(() => Resolve(dialog, new Store(), true, false, teeth));
        // The first round asks about both teeth, the second about the inlay alone; when the same
        // answer leaves it open again, the resolver throws.
        Assert.Equal([2, 1], dialog.Asked.Select(container => container.Constructions.Count));
        // A repeat round does not offer to save a preference.
        Assert.False(dialog.Asked[1].SuggestToSaveMaterialPreference);

        var rounds = 0;
        // The first answer is Zr1 and every later one ZrB, so the second round settles the inlay.
        dialog = new Dialog(group => new() { SelectedMaterial = rounds++ == 0 ? Crown.UsedMaterials[1] : Inlay.UsedMaterials[1] });
        var result = Resolve(dialog, new Store(), true, false, teeth);
        Assert.Equal(["Zr1", "ZrB"], new[] { "11", "21" }.Select(tooth => result[tooth].Material.ShortName));
    }

    [Fact]
    public void WithoutPromptingAmbiguousTeethAreLeftOutOrFailTheImport()
    {
        // Without prompting and with the last flag true, the ambiguous zirconia tooth is left out;
        // with it false, that tooth fails the import.
        var result = Resolve(new Dialog(null), new Store(), false, true, ("11", "LithiumDisilicate", Crown), ("21", "Zirconia", Crown));
        Assert.Equal(["11"], result.Keys);

        Assert.Throws<AmbiguousMaterialException>(() => Resolve(new Dialog(null), new Store(), false, false, ("21", "Zirconia", Crown)));
    }

    [Fact]
    public void UnknownMaterialOffersTheFullListAndACancelFailsTheImport()
    {
        var dialog = new Dialog(null);

        // An empty class is treated as an unknown material, and the dialog's cancel fails the
        // import.
        Assert.Throws<AmbiguousMaterialException>(() => Resolve(dialog, new Store(), true, false, ("11", "", Crown)));

        var container = Assert.Single(dialog.Asked);
        var construction = Assert.Single(container.Constructions);
        // The unknown tooth's group has a source named "Unknown material", is offered every Crown
        // material and is flagged as getting the full list.
        Assert.Equal("Unknown material", container.GetMaterialForConstructionGroup(container.Groups.Single())?.Name);
        Assert.True(construction.NoSuitableMaterialFoundProvidedFullListInstead);
        Assert.Equal(Crown.UsedMaterials, construction.AvailableMaterials);
    }

    [Fact]
    public void FindWorkDefinitionFromMaterialClassMatchesClassIgnoringCaseAndTheFilterKeyword()
    {
        // Class matching ignores case, a null keyword filters nothing, "HT" keeps only Zr1, and a
        // work type the practice lacks yields an empty list.
        Assert.Equal(["Zr1", "Zr2"], ToothWorkHelper.FindWorkDefinitionFromMaterialClass(Crown, ["ZIRCONIA"], null, Practice).Select(definition => definition.Material.ShortName));
        Assert.Equal(["Zr1"], ToothWorkHelper.FindWorkDefinitionFromMaterialClass(Crown, ["Zirconia"], "HT", Practice).Select(definition => definition.Material.ShortName));
        Assert.Empty(ToothWorkHelper.FindWorkDefinitionFromMaterialClass(new WorkType { ShortName = "Bridge" }, ["Zirconia"], null, Practice));
    }

    [Fact]
    public void PreferencesAreAddedUpdatedLookedUpAndSurviveJson()
    {
        var preferences = new MaterialPreferences();
        Assert.True(preferences.IsMaterialFilterRequired);
        preferences.AddOrUpdateMaterialPreference("Zirconia", "Zirconia", null, "Zr1", "Zr1 name", null, null);
        preferences.AddOrUpdateMaterialPreference("Glass", "Glass", null, "Emax", "Emax name", "AAA=", "emax.png");
        // Re-adding Zirconia replaces its entry, so two remain: Glass first, then the new Zirconia
        // one at the end.
        preferences.AddOrUpdateMaterialPreference("Zirconia", "Zirconia", "HT", "Zr2", "Zr2 name", null, null);
        preferences.PreferredMaterialFilter = "HT";

        // IsMaterialFilterRequired has no setter, so after the round trip it is computed again
        // from the restored filter.
        var loaded = JsonSerializer.Deserialize<MaterialPreferences>(JsonSerializer.Serialize(preferences))!;

        Assert.Equal(2, loaded.Preferences.Count);
        Assert.Equal("Zr2", loaded.GetTargetMaterial("Zirconia"));
        // Records compare by value, so the loaded Glass entry, image fields included, equals the
        // original.
        Assert.Equal(preferences.Preferences[0], loaded.Preferences[0]);
        Assert.Null(loaded.GetTargetMaterial("Unknown material"));
        Assert.False(loaded.IsMaterialFilterRequired);
    }
}
