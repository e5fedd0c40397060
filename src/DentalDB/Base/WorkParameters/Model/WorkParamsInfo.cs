using System.Collections.Generic;
namespace DentalDB.Base.WorkParameters.Model;

/// <summary>
/// The practice's work parameters: its work types, each with the materials used for it.
/// </summary>
public class WorkParamsInfo
{
    public List<WorkType> WorkTypes { get; set; } = [];
}
