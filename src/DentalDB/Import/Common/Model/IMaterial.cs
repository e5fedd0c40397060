namespace DentalDB.Import.Common.Model;

/// <summary>
/// A material as a scanned project names it.
/// </summary>
public interface IMaterial
{
    string Name { get; }

    string? DisplayName { get; }
}
