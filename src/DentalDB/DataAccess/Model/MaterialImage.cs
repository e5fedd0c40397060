/*
 * A material's image: its name and its content as Base64 text.
 */
namespace DentalDB.DataAccess.Model;

public class MaterialImage
{
    public string Name { get; set; } = "";

    public string Base64Content { get; set; } = "";
}
