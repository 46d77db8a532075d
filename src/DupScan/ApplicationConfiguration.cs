namespace DupScan;

// Net48 has no Windows Forms source generator: this is what .NET 6+ generates for Program.
internal static class ApplicationConfiguration
{
    public static void Initialize()
    {
        Application.EnableVisualStyles();
        // Must run before any window is created, or Windows Forms throws
        // InvalidOperationException.
        Application.SetCompatibleTextRenderingDefault(false);
    }
}
