namespace DentalConfig;

/// <summary>
/// The application's settings; the application sets them.
/// </summary>
public class ApplicationSettings
{
    public bool DentalProjectAutoImportForceUseDefaultMaterialFilter { get; set; }
}
