/*
 * Overall outcome; a failed printer step alone gives SuccessWithProblems.
 */
namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public enum SetupResult
    {
        Success,
        SuccessWithProblems,
        Failed
    }
}
