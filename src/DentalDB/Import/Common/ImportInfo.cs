using System;
namespace DentalDB.Import.Common;

/// <summary>
/// The notice of one imported project.
/// </summary>
public class ImportInfo
{
    public string ProjectId { get; set; } = "";

    public string? Error { get; set; }

    /// <summary>
    /// The folder the project came from.
    /// </summary>
    public string OriginProjectPath { get; set; } = "";

    /// <summary>
    /// The imported project's file, where it now is.
    /// </summary>
    public string ProjectPath { get; set; } = "";

    /// <summary>
    /// Set by the importer; Override runs it.
    /// </summary>
    public Action? ConflictResolveAction { get; set; }
}
