/*
 * Checks the dental project settings against the application setting, the FDI to Universal tooth
 * mapping, and translation lookup.
 */
using DentalConfig;
using DentalDB.Import.Common;
using DentalDB.ScanImportDP;

namespace DentalDB.Tests;

public class ConfigTests
{
    /// <summary>
    /// Reads the static abstract members through a generic type parameter, the way code that takes
    /// any IImportSettings reaches them.
    /// </summary>
    private static (string, bool, bool) Read<TSettings>() where TSettings : IImportSettings
        => (TSettings.ImportId, TSettings.ForceUseDefaultMaterialFilter, TSettings.IsAbutmentMaterialImport);

    [Fact]
    public void DentalProjectImportSettingsFollowTheApplicationSetting()
    {
        // Setting the shared flag both ways makes the outcome independent of its earlier value.
        Config.ApplicationSettings.DentalProjectAutoImportForceUseDefaultMaterialFilter = true;
        Assert.Equal(("DP", true, false), Read<DentalProjectImportSettings>());
        Config.ApplicationSettings.DentalProjectAutoImportForceUseDefaultMaterialFilter = false;
        Assert.Equal(("DP", false, false), Read<DentalProjectImportSettings>());
    }

    /// <summary>
    /// Covers both ends of each quadrant, e.g. 38 gives 25 - 8 = 17, and inputs left unchanged: 19
    /// (digit 9), 10 (digit 0) and 51 (quadrant 5).
    /// </summary>
    [Theory]
    [InlineData(18, 1)] [InlineData(11, 8)] [InlineData(21, 9)] [InlineData(28, 16)]
    [InlineData(38, 17)] [InlineData(31, 24)] [InlineData(41, 25)] [InlineData(48, 32)]
    [InlineData(19, 19)] [InlineData(51, 51)] [InlineData(10, 10)]
    public void GetToothNumberUniversalMapsTheFourQuadrants(int fdi, int universal)
        => Assert.Equal(universal, I18nProvider.GetToothNumberUniversal(fdi));

    [Fact]
    public void StringFormatFormatsKnownKeysAndReturnsOthers()
    {
        Assert.Equal("Import of P1 failed", ConfigBase.Translation.StringFormat("DentalDB.Import.ShowError.Title", "P1"));
        // An unknown key comes back as is without formatting, so "{Key}" is not taken as a
        // placeholder.
        Assert.Equal("No.Such.{Key}", ConfigBase.Translation.StringFormat("No.Such.{Key}", "P1"));
    }
}
