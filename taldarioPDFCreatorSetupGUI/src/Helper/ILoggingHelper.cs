/*
 * Sets up the setup's logging, names its log file, and copies the logs and the MSI log to a folder
 * at exit.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface ILoggingHelper
    {
        string LogFilename { get; }
        void InitLogging();
        void CopyLogFilesToFolder(UserInput userInput, ExitReason exitReason, string msiLogFile);
    }
}
