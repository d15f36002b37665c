/*
 * Treats only ExitReason.Success as success; every error reason gives false.
 */
namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public static class ExitReasonExtensions
    {
        public static bool IsSuccess(this ExitReason exitReason)
        {
            return exitReason == ExitReason.Success;
        }
    }
}
