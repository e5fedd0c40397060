namespace DentalConfig;

public static class I18nProvider
{
    /// <summary>
    /// The Universal number of an FDI tooth number: 18→1 … 11→8, 21→9 … 28→16, 38→17 … 31→24,
    /// 41→25 … 48→32; any other number comes back unchanged.
    /// </summary>
    public static int GetToothNumberUniversal(int fdiToothNumber)
    {
        int tooth = fdiToothNumber % 10;
        if (tooth < 1 || tooth > 8)
            return fdiToothNumber;

        return (fdiToothNumber / 10) switch
        {
            1 => 9 - tooth,
            2 => 8 + tooth,
            3 => 25 - tooth,
            4 => 24 + tooth,
            _ => fdiToothNumber
        };
    }
}
