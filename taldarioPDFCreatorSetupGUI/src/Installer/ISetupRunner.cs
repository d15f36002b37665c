/*
 * Describes an installer run: the caller subscribes to the progress and action events, calls
 * InitSetup, then awaits RunInstall for the result.
 */
using System;
using System.Threading.Tasks;
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI.Installer
{
    public interface ISetupRunner
    {
        event EventHandler<ProgressEventArgs> ProgressPercentageChanged;
        event EventHandler<string> CurrentActionChanged;

        string VersionString { get; }
        string LogFile { get; }
        int MsiErrorCode { get; }

        void InitSetup();
        Task<InstallResult> RunInstall(UserInput userInput);
    }
}
