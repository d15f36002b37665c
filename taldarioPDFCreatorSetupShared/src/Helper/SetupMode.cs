/*
 * Names three setup modes: interactive, silent and very silent.
 */
namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public enum SetupMode
    {
        Interactive,
        Silent,
        VerySilent
    }
}
