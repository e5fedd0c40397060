/*
 * Declares the dialog call through which the user picks a material for each construction group.
 */
using DentalDB.Import.Common.Model.Constructions;
namespace DentalDB.Import.Common.Views;

/// <summary>
/// The application's material dialog.
/// </summary>
public interface IMaterialSelectionHelper
{
    IMaterialSelection SelectMaterials(ConstructionContainer container, bool isMaterialFilterRequired,
        string? preferredMaterialFilter, string titleKey);
}
