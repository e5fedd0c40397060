using System.Collections.Generic;
using DentalDB.DataAccess.Model;
namespace DentalDB.Base.WorkParameters.Model.Materials;

public class Material
{
    public string ShortName { get; set; } = "";

    public string DisplayName { get; set; } = "";

    /// <summary>
    /// The class of material that a scanned project names, e.g. "Zirconia".
    /// </summary>
    public string MaterialClass { get; set; } = "";

    /// <summary>
    /// The keywords that a material filter matches.
    /// </summary>
    public List<string> Keywords { get; set; } = [];

    public MaterialImage MaterialImage { get; set; } = new();
}
