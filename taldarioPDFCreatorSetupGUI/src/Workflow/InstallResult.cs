/*
 * Bundles the runner's exit code, reason and outcome; Main returns ExitCode, for example 1603 for
 * a failed package install.
 */
namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public class InstallResult
    {
        public InstallResult(int exitCode, ExitReason exitReason, SetupResult setupResult)
        {
            ExitCode = exitCode;
            ExitReason = exitReason;
            SetupResult = setupResult;
        }

        public int ExitCode { get; }
        public ExitReason ExitReason { get; }
        public SetupResult SetupResult { get; }
    }
}
