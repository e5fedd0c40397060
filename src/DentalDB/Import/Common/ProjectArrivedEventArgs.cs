using System;
namespace DentalDB.Import.Common;

/// <summary>
/// Tells of a project file that has arrived in a watched folder.
/// </summary>
public class ProjectArrivedEventArgs : EventArgs
{
    public string FullPath { get; init; } = "";
}
