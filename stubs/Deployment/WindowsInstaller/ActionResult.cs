// Stand-in for the Windows Installer DTF library (Windows only, not served here): what a custom action returns.
namespace Microsoft.Deployment.WindowsInstaller
{
    public enum ActionResult
    {
        Success,
        Failure
    }
}
