/*
 * Entry point that first tries to restore a saved license session and falls back to the login
 * dialog. It then runs the main window with the client's current session. While the window is
 * open, a background loop revalidates the license every ten minutes and closes the window on the
 * first failed check. Any exception during startup is shown in an error box.
 */
using UpdaterLab.Licensing;

namespace DupScan;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        ApplicationConfiguration.Initialize();
        try
        {
            using var client = new LicenseClient("dup-scan", "DupScan");
            var restored = client.RestoreAsync().GetAwaiter().GetResult();
            if (!restored.Success)
            {
                using var login = new LicenseLoginForm(client);
                // Closing or cancelling the login dialog without a successful login ends the
                // program.
                if (login.ShowDialog() != DialogResult.OK) return;
            }
            using var cancellation = new CancellationTokenSource();
            var main = new Form1(client.CurrentSession ?? throw new InvalidOperationException("로그인 세션이 없습니다."));
            // The monitor runs without being awaited; cancelling the token after Application.Run
            // returns stops it.
            _ = MonitorLicenseAsync(client, main, cancellation.Token);
            Application.Run(main);
            cancellation.Cancel();
        }
        catch (Exception error)
        {
            MessageBox.Show($"DupScan을 시작할 수 없습니다.\n\n{error.Message}", "DupScan 시작 오류", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    private static async Task MonitorLicenseAsync(LicenseClient client, Form main, CancellationToken cancellationToken)
    {
        try
        {
            using var timer = new PeriodicTimer(TimeSpan.FromMinutes(10));
            // Cancellation surfaces as OperationCanceledException, which the empty catch below
            // swallows so shutdown stays quiet.
            while (await timer.WaitForNextTickAsync(cancellationToken))
            {
                var result = await client.ValidateAsync(null, cancellationToken);
                if (result.Success) continue;
                if (main.IsDisposed) return;
                // BeginInvoke moves the warning and Close onto the window's UI thread.
                main.BeginInvoke(() =>
                {
                    MessageBox.Show(main, result.Message, "라이선스 확인", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    main.Close();
                });
                return;
            }
        }
        catch (OperationCanceledException)
        {
        }
    }
}
