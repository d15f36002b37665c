/*
 * Runs an MSI install and reports on it: events announce each action, progress and the end, after
 * which MsiErrorCode and LogFile tell the outcome.
 */
using System;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IWixSharpSetup
    {
        bool IsCurrentlyInstalled { get; set; }
        string CurrentActionName { get; }
        int ProgressCurrentPosition { get; }
        int ProgressTotal { get; }
        string ProductVersion { get; }
        string LogFile { get; }
        int MsiErrorCode { get; }

        event EventHandler ActionStarted;
        event EventHandler ProgressChanged;
        event EventHandler SetupComplete;

        void InitSetup();
        void StartInstall(string msiParams);
    }
}
