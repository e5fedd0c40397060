/*
 * Holds the saved material preferences, one per source name when added through
 * AddOrUpdateMaterialPreference, plus an optional preferred filter keyword.
 */
using System.Collections.Generic;
using System.Linq;
namespace DentalDB.Import.Common.Model.Preferences;

public class MaterialPreferences
{
    public List<MaterialPreference> Preferences { get; set; } = [];

    public string? PreferredMaterialFilter { get; set; }

    /// <summary>
    /// A null filter means none has been saved, so one must be asked for; an empty string counts as
    /// saved.
    /// </summary>
    public bool IsMaterialFilterRequired => PreferredMaterialFilter == null;

    /// <summary>
    /// The short name of the material saved for the source, or null.
    /// </summary>
    public string? GetTargetMaterial(string sourceName)
        => Preferences.FirstOrDefault(preference => preference.SourceName == sourceName)?.TargetShortName;

    public void AddOrUpdateMaterialPreference(string sourceName, string sourceDisplayName,
        string? materialFilterKeyword, string targetShortName, string targetDisplayName,
        string? targetImageBase64, string? targetImageName)
    {
        // Removing first keeps a single entry per source; the new entry always goes to the end of
        // the list.
        Preferences.RemoveAll(preference => preference.SourceName == sourceName);
        Preferences.Add(new MaterialPreference(sourceName, sourceDisplayName, materialFilterKeyword,
            targetShortName, targetDisplayName, targetImageBase64, targetImageName));
    }
}
