/*
 * Declares WebRequestResult, with no members, in the shared helper namespace.
 */
namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class WebRequestResult
    {
    }
}
