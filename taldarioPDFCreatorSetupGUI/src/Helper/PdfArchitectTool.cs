/*
 * Places the PDF Architect package in the user's install directory and can start its silent
 * install. CopyAndInstallInBackground first calls CopyInstallerToInstallDir, then launches msiexec
 * through the process starter at the setup's own elevation. Neither method throws: copy and start
 * failures are only logged. Because of this, a failed copy does not stop the start attempt.
 */
using NLog;
using System;
using System.Diagnostics;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Helper;
using SystemInterface.IO;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public class PdfArchitectTool : IPdfArchitectTool
    {
        private const string InstallerName = "PDFArchitect.msi";

        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly IFile _file;
        private readonly IProcessStarter _processStarter;

        public PdfArchitectTool(IFile file, IProcessStarter processStarter)
        {
            _file = file;
            _processStarter = processStarter;
        }

        /// <summary>
        /// The PDF Architect package lies beside the setup program. A failed copy is only logged.
        /// </summary>
        public void CopyInstallerToInstallDir(UserInput userInput)
        {
            try
            {
                // The copy overwrites any package already at the target, so running it again
                // replaces the file.
                _file.Copy(PathSafe.Combine(AppDomain.CurrentDomain.BaseDirectory, InstallerName), PathSafe.Combine(userInput.InstallDirectory, InstallerName), true);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Could not copy the PDF Architect installer");
            }
        }

        /// <summary>
        /// Starts the silent install of the copied package and does not wait for it.
        /// </summary>
        public void CopyAndInstallInBackground(UserInput userInput)
        {
            CopyInstallerToInstallDir(userInput);
            try
            {
                // /qn runs the install without UI. The path is quoted because it may hold spaces.
                // The started process is neither awaited nor checked for its exit code.
                _processStarter.StartWithSameElevation(new ProcessStartInfo
                {
                    FileName = "msiexec.exe",
                    Arguments = $"/i \"{PathSafe.Combine(userInput.InstallDirectory, InstallerName)}\" /qn",
                    UseShellExecute = false,
                    CreateNoWindow = true
                });
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Could not start the PDF Architect install");
            }
        }
    }
}
