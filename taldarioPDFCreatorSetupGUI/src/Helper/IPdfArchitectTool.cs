/*
 * Copies the PDF Architect package into the chosen install directory, and can also start its
 * install.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IPdfArchitectTool
    {
        void CopyInstallerToInstallDir(UserInput userInput);
        void CopyAndInstallInBackground(UserInput userInput);
    }
}
