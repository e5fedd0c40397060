/*
 * Holds the one shared Translation instance for text lookups.
 */
namespace DentalConfig;

public static class ConfigBase
{
    public static Translation Translation { get; } = new();
}
