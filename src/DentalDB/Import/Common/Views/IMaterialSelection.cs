using System.Collections.Generic;
using DentalDB.Import.Common.Model.Constructions;
namespace DentalDB.Import.Common.Views;

/// <summary>
/// What the user selected in the material dialog.
/// </summary>
public interface IMaterialSelection
{
    bool IsSelectionDone { get; }

    /// <summary>
    /// True when the dialog showed material names rather than their images.
    /// </summary>
    bool ShowMaterialName { get; }

    IReadOnlyDictionary<ConstructionGroup, MaterialGroupSelection> GetMaterialForGroups();
}
