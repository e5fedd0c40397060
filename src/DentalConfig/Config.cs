/*
 * Holds the one shared ApplicationSettings instance.
 */
namespace DentalConfig;

public static class Config
{
    public static ApplicationSettings ApplicationSettings { get; } = new();
}
