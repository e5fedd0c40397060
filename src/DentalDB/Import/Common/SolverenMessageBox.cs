using System.Windows;
namespace DentalDB.Import.Common;

/// <summary>
/// The application's message box.
/// </summary>
public static class SolverenMessageBox
{
    public static MessageBoxResult Show(string text, string caption) => MessageBox.Show(text, caption);
}
