namespace DentalDB.Import.Common.Views;

/// <summary>
/// Narrows the materials to those that carry the keyword.
/// </summary>
public record MaterialFilter(string Keyword);
