/*
 * Maps each reconstructed tooth to a work definition, first automatically and then by asking the
 * user. Each tooth's material class is looked up among the practice materials of its work type. A
 * single match is taken at once, a saved preference can settle several matches, and the rest are
 * collected in a construction container. The container is then shown in a selection dialog in
 * rounds, and teeth whose work type lacks the chosen material are queued for another round.
 * Preferences the user marks in the dialog are written back through the cache manager straight
 * away. Without a user to prompt, ambiguity either throws or leaves those teeth unresolved,
 * depending on the constructor flags.
 */
using DentalConfig;
using DentalDB.Base.WorkParameters.Model;
using DentalDB.Base.WorkParameters.Model.Materials;
using DentalDB.DataAccess.Model;
using DentalDB.DentalObjects.Utils;
using DentalDB.Import.Common;
using DentalDB.Import.Common.Model;
using DentalDB.Import.Common.Model.Constructions;
using DentalDB.Import.Common.Model.Preferences;
using DentalDB.Import.Common.Views;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
namespace DentalDB.ScanImportDP;

public class DentalProjectMaterialClassResolver
{
    /// <summary>
    /// Practice material configuration searched for each tooth's material class and used as the key
    /// for loading material preferences.
    /// </summary>
    private readonly WorkParamsInfo _practiceMaterials;
    private readonly IMaterialSelectionHelper _materialSelectionHelper;
    private readonly IMaterialPreferenceCacheManager _preferenceCacheManager;
    /// <summary>
    /// When false, no dialog is shown, and ambiguous teeth lead either to an exception or, with the
    /// fallback flag, to no entry at all.
    /// </summary>
    private readonly bool _promptUser;
    /// <summary>
    /// Read only when _promptUser is false, where it decides between throwing and skipping the
    /// ambiguous teeth.
    /// </summary>
    private readonly bool _fallbackToStandardMaterialIfUserCannotBePrompted;

    public DentalProjectMaterialClassResolver(WorkParamsInfo workParamsInfo,
        IMaterialSelectionHelper materialSelectionHelper,
        IMaterialPreferenceCacheManager preferenceCacheManager,
        bool promptUser,
        bool fallbackToStandardMaterialIfUserCannotBePrompted = false)
    {
        _practiceMaterials = workParamsInfo;
        _materialSelectionHelper = materialSelectionHelper;
        _preferenceCacheManager = preferenceCacheManager;
        _promptUser = promptUser;
        _fallbackToStandardMaterialIfUserCannotBePrompted = fallbackToStandardMaterialIfUserCannotBePrompted;
    }

    /// <summary>
    /// Returns a dictionary from each reconstruction's tooth number string to its chosen work
    /// definition. Example: tooth "11" with one matching material is filled at once, while tooth
    /// "12" with three matches and no saved preference goes to the dialog and is filled from the
    /// user's pick. Tooth numbers that reach the dialog path must parse as integers. A tooth number
    /// repeated after its first entry was resolved directly makes Add throw on the duplicate key.
    /// </summary>
    public IDictionary<string, WorkDefinition> ResolveMaterials(WorkParamsInfo materialConfiguration,
        IEnumerable<(string toothNumber, string materialClassName, string materialDisplayName, WorkType workType)>
            reconstructions)
    {
        // Holds only the teeth that still need a user decision; each retry round replaces it with
        // a smaller container.
        var container = new ConstructionContainer();
        // Preferences hold both the preferred material filter and the user's earlier choices per
        // material class.
        var materialPreferences = _preferenceCacheManager.GetForWorkParamsInfo(_practiceMaterials);

        var result = new Dictionary<string, WorkDefinition>();
        // Remembers each tooth's work type so that a material picked for a whole group can be
        // rechecked tooth by tooth; a repeated tooth number overwrites the earlier work type.
        var workTypeLookup = new Dictionary<string, WorkType>();

        foreach (var reconstruction in reconstructions)
        {
            workTypeLookup[reconstruction.toothNumber] = reconstruction.workType;
            var workType = reconstruction.workType;
            List<string> materialClassNames = [reconstruction.materialClassName];
            // Searches the work type's materials for this class, narrowed by the preferred filter;
            // null or empty means nothing fitted.
            var materials = ToothWorkHelper.FindWorkDefinitionFromMaterialClass(
                workType,
                materialClassNames,
                materialPreferences.PreferredMaterialFilter,
                _practiceMaterials);
            
            // True when no material of the class was found, so the work type's full list is offered
            // instead; the construction is flagged so the dialog can say no suitable material was found.
            bool applyFullList = (materials == null || materials.Count == 0);

            //if filter is not empty and material was not found, try without any filter
            if(materials == null || materials.Count <= 0)
                materials = reconstruction.workType.UsedMaterials;

            // Exactly one candidate needs no decision. Zero candidates, which can happen when the
            // work type has no used materials, fall through to the preference and dialog path.
            if (materials.Count == 1)
            {
                result.Add(reconstruction.toothNumber, materials[0]);
            }
            else
            {
                // only if there are multiple materials it is possible that there is already a preference for this material class
                string? preferredMaterial =
                    materialPreferences
                        .GetTargetMaterial(WorkDefinition.IsUnknownMaterialShortNameOrEmpty(reconstruction.materialClassName)
                            ? "Unknown material"
                            : reconstruction.materialClassName);

                // A saved choice counts only if a candidate with that short name still exists in
                // the current list.
                if (preferredMaterial != null)
                {
                    var foundMaterial = materials.FirstOrDefault(x => x.Material.ShortName == preferredMaterial);

                    //if preference does not exist anymore, because the material configuration has changed, keep asking the user.
                    if (foundMaterial != null)
                    {
                        result.Add(reconstruction.toothNumber, foundMaterial);
                        continue;
                    }
                }

                // The dialog shows the universal tooth number, while Tag keeps the original string
                // so the answer can be keyed like the direct matches; int.Parse throws on a
                // non-numeric tooth number.
                int toothNumber = I18nProvider.GetToothNumberUniversal(int.Parse(reconstruction.toothNumber));

                // Unknown or empty class names are grouped under the same "Unknown material" key
                // that the preference lookup uses, so a choice saved for them is found on the next
                // import.
                container.AddConstruction(
                    new Material(WorkDefinition.IsUnknownMaterialShortNameOrEmpty(reconstruction.materialClassName)
                        ? "Unknown material"
                        : reconstruction.materialClassName, reconstruction.materialDisplayName),
                    new ToothConstruction(toothNumber, reconstruction.workType.ShortName)
                    {
                        AvailableMaterials = (applyFullList
                            ? reconstruction.workType.UsedMaterials
                            : materials)
                        .AsReadOnly(),
                        NoSuitableMaterialFoundProvidedFullListInstead = applyFullList,
                        Tag = reconstruction.toothNumber
                    });
            }
        }

        // Each pass shows the dialog for the current container and moves the teeth that cannot
        // take the chosen material into the next container.
        while (container.MaterialSelectionRequired)
        {
            if (!_promptUser)
            {
                if (_fallbackToStandardMaterialIfUserCannotBePrompted)
                {
                    Trace.WriteLine("MaterialSelectionRequired when running in background. Using standard material for the ambiguous teeth.");
                    // Leaves the loop with the ambiguous teeth absent from the returned
                    // dictionary, so it holds only the teeth settled above.
                    break;
                }
                
                throw new AmbiguousMaterialException("MaterialSelectionRequired when running in background. Import failed.");
            }

            // If no preferences are present, the dialog is told that a filter is required and is
            // given no preferred filter.
            IMaterialSelection selection = _materialSelectionHelper.SelectMaterials(container,
                materialPreferences?.IsMaterialFilterRequired ?? true,
                materialPreferences?.PreferredMaterialFilter,
                "ScanImportCommon.MaterialSelection.Title");

            // A cancelled dialog aborts the whole import, but preferences persisted in earlier
            // rounds stay saved.
            if (selection == null || !selection.IsSelectionDone)
                throw new AmbiguousMaterialException("Material selection was not done by user. Import failed.");

            var selectedMaterialForGroup = selection.GetMaterialForGroups();

            // Retry rounds are built without the offer to save a material preference.
            var nextContainer = new ConstructionContainer { SuggestToSaveMaterialPreference = false };

            foreach ((var group, var userSelection) in selectedMaterialForGroup)
            {
                var newMaterialSelection = userSelection.SelectedMaterial;
                // This is the group's original material class; teeth that must be asked again are
                // re-queued under it, so the next dialog groups them the same way.
                var processedMaterial = container.GetMaterialForConstructionGroup(group);
                
                // set for all teeth in selected group
                foreach (var w in group.AtomicItems.OfType<ToothConstruction>())
                {
                    string toothNumber = (string)w.Tag;
                    
                    // The per-tooth check needs a selection, the group's material and a known work
                    // type; otherwise the selection is stored without any work-type check.
                    if(newMaterialSelection != null 
                       && processedMaterial != null 
                       && workTypeLookup.TryGetValue(toothNumber, out WorkType? worktype))
                    {
                        // use the selected material if the work type supports it, otherwise look it up by its short name;
                        // teeth whose work type has no such material are asked for again
                        
                        WorkDefinition resolvedWorkDefinition = worktype.UsedMaterials.Contains(newMaterialSelection)
                            ? newMaterialSelection
                            : worktype.GetWorkDefinition(newMaterialSelection.Material.ShortName);
                        
                        // Example: teeth 11 and 12 share a class, 11 is a crown and 12 a bridge,
                        // and the picked material exists only for crowns. Tooth 11 is set, and
                        // tooth 12 is queued for the next round.
                        if (resolvedWorkDefinition == null)
                        {
                            nextContainer.AddConstruction(processedMaterial, w);
                        }
                        else
                        {
                            result[toothNumber] = resolvedWorkDefinition;
                        }
                    }
                    else
                    {
                        result[toothNumber] = newMaterialSelection;
                    }
                }

                if (materialPreferences != null)
                {
                    if (userSelection.MakeSelectedMaterialPreferred)
                    {
                        IMaterial origMaterial = container.GetMaterialForConstructionGroup(group);
                        
                        // The saved entry links the original class to the picked material and
                        // filter keyword, normalised like the lookups above; the image is stored
                        // only when the dialog shows images instead of names.
                        materialPreferences.AddOrUpdateMaterialPreference(
                            WorkDefinition.IsUnknownMaterialShortNameOrEmpty(origMaterial.Name)
                                ? "Unknown material"
                                : origMaterial.Name,
                            origMaterial.DisplayName ?? origMaterial.Name,
                            userSelection.SelectedMaterialFilter?.Keyword,
                            newMaterialSelection.Material.ShortName,
                            newMaterialSelection.Material.DisplayName,
                            selection.ShowMaterialName ? null : newMaterialSelection.Material.MaterialImage.Base64Content,
                            selection.ShowMaterialName ? null : newMaterialSelection.Material.MaterialImage.Name);
                    }

                    if (userSelection.MakeSelectedMaterialFilterPreferred)
                    {
                        // A null keyword clears the preferred filter.
                        materialPreferences.PreferredMaterialFilter = userSelection.SelectedMaterialFilter?.Keyword;
                    }

                    if (userSelection.MakeSelectedMaterialPreferred || userSelection.MakeSelectedMaterialFilterPreferred)
                    {
                        // Storage is written immediately, once for each group that changed
                        // something.
                        _preferenceCacheManager.Persist(materialPreferences);
                    }
                }
            }

            // Each round must shrink the set of open teeth. If every tooth came back, say 3 of 3,
            // the next dialog would show the same teeth, so the import fails instead.
            if (nextContainer.Constructions.Count > 0 && nextContainer.Constructions.Count >= container.Constructions.Count)
                throw new AmbiguousMaterialException(
                    "Selected material is unavailable for the remaining teeth. Import failed.");

            container = nextContainer;
        }

        return result;
    }

    /// <summary>
    /// Minimal IMaterial that labels a construction group with its class name and display name; as
    /// a record it compares by these two values.
    /// </summary>
    private record Material(string Name, string DisplayName) : IMaterial;
}
