/*
 * Modal login dialog that collects an account id and password, passes them to the shared
 * LicenseClient, and closes with DialogResult.OK only when the login result reports success. On
 * failure it shows the result's message in red and lets the user try again. A link opens the
 * licensing site in the default browser through the shell.
 */
using System.Diagnostics;
using UpdaterLab.Licensing;

namespace DupScan;

internal sealed class LicenseLoginForm : Form
{
    private const string HomeUrl = "https://license-portal.example/";
    private readonly LicenseClient _client;
    private readonly TextBox _userId = new() { PlaceholderText = "아이디", Width = 310 };
    private readonly TextBox _password = new() { PlaceholderText = "비밀번호", UseSystemPasswordChar = true, Width = 310 };
    private readonly Label _message = new() { AutoSize = false, Width = 310, Height = 42, ForeColor = Color.Firebrick };
    private readonly Button _login = new() { Text = "로그인 및 라이선스 확인", Width = 310, Height = 42 };

    public LicenseLoginForm(LicenseClient client)
    {
        _client = client;
        Text = "DupScan 로그인";
        ClientSize = new Size(400, 370);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        StartPosition = FormStartPosition.CenterScreen;
        Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath) ?? SystemIcons.Application;

        var panel = new FlowLayoutPanel
        {
            FlowDirection = FlowDirection.TopDown,
            WrapContents = false,
            Dock = DockStyle.Fill,
            Padding = new Padding(40, 28, 40, 18),
        };
        panel.Controls.Add(new Label { Text = "DupScan", Font = new Font(Font.FontFamily, 21, FontStyle.Bold), AutoSize = true });
        panel.Controls.Add(new Label { Text = "UpdaterLab 계정으로 로그인해야 사용할 수 있습니다.", AutoSize = true, Margin = new Padding(0, 6, 0, 18) });
        panel.Controls.Add(_userId);
        _password.Margin = new Padding(0, 10, 0, 0);
        panel.Controls.Add(_password);
        _login.Margin = new Padding(0, 16, 0, 0);
        // Pressing Enter reaches this handler too, because the button is set as AcceptButton
        // below, so both routes go through LoginAsync.
        _login.Click += async (_, _) => await LoginAsync();
        panel.Controls.Add(_login);
        panel.Controls.Add(_message);
        var link = new LinkLabel { Text = "회원가입 · 홈페이지에서 라이선스 구입", AutoSize = true, Margin = new Padding(0, 4, 0, 0) };
        link.LinkClicked += (_, _) => Process.Start(new ProcessStartInfo(HomeUrl) { UseShellExecute = true });
        panel.Controls.Add(link);
        Controls.Add(panel);
        AcceptButton = _login;
    }

    private async Task LoginAsync()
    {
        // Disabled while the request is pending, so another click or Enter cannot start an
        // overlapping login.
        _login.Enabled = false;
        _message.Text = "로그인과 라이선스를 확인하고 있습니다.";
        // Only the id is trimmed; the password is sent exactly as typed.
        var result = await _client.LoginAsync(_userId.Text.Trim(), _password.Text);
        if (result.Success)
        {
            // Program checks this value after ShowDialog returns; closing the dialog any other way
            // is treated as a cancelled login.
            DialogResult = DialogResult.OK;
            Close();
            return;
        }
        _message.Text = result.Message;
        // Re-enabled only on failure, with the password selected so the user can retype it at
        // once.
        _login.Enabled = true;
        _password.SelectAll();
        _password.Focus();
    }
}
