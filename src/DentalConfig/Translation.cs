using System.Collections.Generic;
namespace DentalConfig;

public class Translation
{
    private static readonly Dictionary<string, string> English = new()
    {
        ["DentalDB.Import.ProjectSourceFolder"] = "Source folder: {0}",
        ["DentalDB.Import.ShowError.Title"] = "Import of {0} failed",
        ["ScanImportCommon.MaterialSelection.Title"] = "Select the material",
    };

    /// <summary>
    /// The English text for the key formatted with the args; a key not in the table comes back
    /// as itself.
    /// </summary>
    public string StringFormat(string key, params object[] args)
        => English.TryGetValue(key, out var text) ? string.Format(text, args) : key;
}
