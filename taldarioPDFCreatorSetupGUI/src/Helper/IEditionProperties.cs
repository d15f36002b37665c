/*
 * Per-edition setup facts: a display name, the edition value, and whether to install a printer.
 */
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IEditionProperties
    {
        string EditionName { get; }
        Edition PDFCreatorEdition { get; }
        bool InstallPrinter { get; }
    }
}
