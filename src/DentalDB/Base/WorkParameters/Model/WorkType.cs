using System.Collections.Generic;
using System.Linq;
namespace DentalDB.Base.WorkParameters.Model;

public class WorkType
{
    public string ShortName { get; set; } = "";

    /// <summary>
    /// The materials used for this work type.
    /// </summary>
    public List<WorkDefinition> UsedMaterials { get; set; } = [];

    /// <summary>
    /// The work definition whose material has the short name, or null.
    /// </summary>
    public WorkDefinition? GetWorkDefinition(string materialShortName)
        => UsedMaterials.FirstOrDefault(definition => definition.Material.ShortName == materialShortName);
}
