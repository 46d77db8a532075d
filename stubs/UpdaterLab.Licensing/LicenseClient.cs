// Stand-in for the UpdaterLab licence library and its licence server, which can't be had here: every call refuses.
namespace UpdaterLab.Licensing;

public sealed class LicenseClient : IDisposable
{
    public LicenseClient(string productId, string appName)
    {
    }

    public LicenseSession? CurrentSession => null;

    public Task<LicenseResult> RestoreAsync() => Refuse();

    public Task<LicenseResult> LoginAsync(string userId, string password) => Refuse();

    public Task<LicenseResult> ValidateAsync(LicenseSession? session, CancellationToken cancellationToken) => Refuse();

    public void Dispose()
    {
    }

    private static Task<LicenseResult> Refuse() => Task.FromResult(new LicenseResult(false, "라이선스 서버에 연결할 수 없습니다."));
}

public sealed class LicenseResult(bool success, string message)
{
    public bool Success => success;
    public string Message => message;
}

public sealed class LicenseSession;
