/*
 * Main window titled DupScan, built from a licence session.
 */
using UpdaterLab.Licensing;

namespace DupScan;

internal sealed class Form1 : Form
{
    public Form1(LicenseSession session)
    {
        Text = "DupScan";
    }
}
