/*
 * Why an install run ended, as reported in InstallResult.ExitReason.
 */
namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public enum ExitReason
    {
        Success,
        GenericMsiError,
        MsiUninstallFailed,
        PrinterError
    }
}
