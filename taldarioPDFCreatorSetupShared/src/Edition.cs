/*
 * The product editions; Main reads one from /EDITION, with Free as the default.
 */
namespace taldario.PDFCreator.Setup.Shared
{
    public enum Edition
    {
        Free,
        Desktop,
        Server
    }
}
