/*
 * Tests the licence start-up through reflection: one runs the real entry point and closes the
 * first form that opens, the other drives the login form's private controls against a client that
 * refuses every call.
 */
using System.Reflection;
using UpdaterLab.Licensing;
using Xunit;

namespace DupScan.Tests;

public class LicenseTests
{
    [Fact]
    public void StartOpensTheLoginDialogAndEndsWhenItCloses()
    {
        Form? shown = null;
        EventHandler closeDialog = (_, _) =>
        {
            // Runs on every idle tick but captures and closes only the first open form.
            if (shown != null || Application.OpenForms.Count == 0) return;
            shown = Application.OpenForms[0];
            shown.Close();
        };
        Application.Idle += closeDialog;
        try
        {
            var main = typeof(Program).Assembly.EntryPoint!;
            // Windows Forms needs an STA thread.
            Assert.NotNull(main.GetCustomAttribute<STAThreadAttribute>());
            main.Invoke(null, null);
        }
        finally
        {
            // Unhooked so later tests' forms aren't closed.
            Application.Idle -= closeDialog;
        }
        Assert.IsType<LicenseLoginForm>(shown);
        Assert.Empty(Application.OpenForms);
    }

    [Fact]
    public void LoginShowsTheRefusalAndEnablesTheButtonAgain()
    {
        using var client = new LicenseClient("dup-scan", "DupScan");
        using var form = new LicenseLoginForm(client);
        // Private field names are read by string, so renaming them breaks this test.
        T Field<T>(string name) => (T)typeof(LicenseLoginForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(form);
        form.Show();
        Field<TextBox>("_userId").Text = "user";
        Field<TextBox>("_password").Text = "secret";
        Field<Button>("_login").PerformClick();
        // The expected message comes from the client itself, not a fixed string.
        Assert.Equal(client.LoginAsync("user", "secret").Result.Message, Field<Label>("_message").Text);
        Assert.True(Field<Button>("_login").Enabled);
    }
}
