using DentalDB.Base.WorkParameters.Model;
namespace DentalDB.Import.Common.Model.Preferences;

/// <summary>
/// Keeps the material preferences; the application implements it.
/// </summary>
public interface IMaterialPreferenceCacheManager
{
    MaterialPreferences GetForWorkParamsInfo(WorkParamsInfo workParamsInfo);

    void Persist(MaterialPreferences materialPreferences);
}
