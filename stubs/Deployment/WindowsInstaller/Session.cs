// Stand-in for the Windows Installer DTF library (Windows only, not served here): the installer session a custom action gets.
namespace Microsoft.Deployment.WindowsInstaller
{
    public class Session
    {
    }
}
