/*
 * Declares helpers: running a process within a Windows Installer session and returning an
 * ActionResult, plus queries for machine ID, installed software and Windows version.
 */
using Microsoft.Deployment.WindowsInstaller;
using System;

namespace taldario.PDFCreator.Setup.Shared.Interfaces
{
    public interface ITools
    {
        ActionResult ExecuteProcess(Session session, string processPath, string actionName, string arguments);

        string GetMachineId();

        Version GetInstalledPdfArchitectVersion();

        bool PDFCreatorServerIsInstalled();

        string GetInstalledDotNetSoftwareFrameworks();

        string GetWindowsVersionString();
    }
}
