using System;
using System.Collections.Generic;
using System.Linq;
using DentalDB.Base.WorkParameters.Model;
namespace DentalDB.DentalObjects.Utils;

public static class ToothWorkHelper
{
    /// <summary>
    /// The practice's work definitions for the work type whose material class is one of the
    /// names, ignoring case, and whose material carries the keyword unless it is empty; an empty
    /// list when none.
    /// </summary>
    public static List<WorkDefinition> FindWorkDefinitionFromMaterialClass(WorkType workType,
        List<string> materialClassNames, string? materialFilterKeyword, WorkParamsInfo workParamsInfo)
        => workParamsInfo.WorkTypes.FirstOrDefault(practiceWorkType => practiceWorkType.ShortName == workType.ShortName)?
               .UsedMaterials
               .Where(definition => materialClassNames.Contains(definition.Material.MaterialClass, StringComparer.OrdinalIgnoreCase)
                                    && (string.IsNullOrEmpty(materialFilterKeyword) || definition.Material.Keywords.Contains(materialFilterKeyword)))
               .ToList()
           ?? [];
}
