/*
 * Describes the Desktop edition: a printer is always installed, and the name comes from
 * Shared.PDFCreatorEdition for Edition.Desktop.
 */
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public class DesktopEditionProperties : IEditionProperties
    {
        public string EditionName => Shared.PDFCreatorEdition.GetFullEditionName(PDFCreatorEdition);
        public Edition PDFCreatorEdition => Edition.Desktop;
        public bool InstallPrinter => true;
    }
}
