namespace DentalDB.Import.Common;

/// <summary>
/// The generic actions on an import notice; each importer maps them onto its own commands.
/// </summary>
public enum CommandAction
{
    LoadTreatment,
    OpenTreatmentInExplorer,
    OpenSourceTreatmentInExplorer,
    OverrideTreatment,
    RemovePrac,
    KeepTreatment,
    ResolveConflict,
    ShowChanges,
    ShowErrors
}
