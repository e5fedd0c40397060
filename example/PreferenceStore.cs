using System.Text.Json;
using DentalDB.Base.WorkParameters.Model;
using DentalDB.Import.Common.Model.Preferences;
using DentalDB.ScanImportDP;

/// <summary>
/// Stands in for the application's preference store: keeps the material preferences as JSON in
/// &lt;folder&gt;/&lt;ImportId&gt;.preferences.json.
/// </summary>
class PreferenceStore(string folder) : IMaterialPreferenceCacheManager
{
    private readonly string _path = Path.Combine(folder, $"{DentalProjectImportSettings.ImportId}.preferences.json");

    public MaterialPreferences GetForWorkParamsInfo(WorkParamsInfo workParamsInfo)
        => File.Exists(_path) ? JsonSerializer.Deserialize<MaterialPreferences>(File.ReadAllText(_path))! : new();

    public void Persist(MaterialPreferences materialPreferences)
        => File.WriteAllText(_path, JsonSerializer.Serialize(materialPreferences));
}
