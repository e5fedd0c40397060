/*
 * Carries one group's chosen material and filter, and whether each is to be saved as preferred.
 */
using DentalDB.Base.WorkParameters.Model;
namespace DentalDB.Import.Common.Views;

/// <summary>
/// The selection for one construction group.
/// </summary>
public class MaterialGroupSelection
{
    /// <summary>
    /// Null when a group was left unanswered.
    /// </summary>
    public WorkDefinition? SelectedMaterial { get; set; }

    public MaterialFilter? SelectedMaterialFilter { get; set; }

    public bool MakeSelectedMaterialPreferred { get; set; }

    public bool MakeSelectedMaterialFilterPreferred { get; set; }
}
