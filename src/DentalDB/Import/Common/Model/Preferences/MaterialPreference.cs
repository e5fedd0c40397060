namespace DentalDB.Import.Common.Model.Preferences;

/// <summary>
/// The material saved as preferred for a source material.
/// </summary>
public record MaterialPreference(
    string SourceName,
    string SourceDisplayName,
    string? MaterialFilterKeyword,
    string TargetShortName,
    string TargetDisplayName,
    string? TargetImageBase64,
    string? TargetImageName);
