/*
 * Describes the Free edition: a printer is always installed, and the name comes from
 * Shared.PDFCreatorEdition for Edition.Free.
 */
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public class FreeEditionProperties : IEditionProperties
    {
        public string EditionName => Shared.PDFCreatorEdition.GetFullEditionName(PDFCreatorEdition);
        public Edition PDFCreatorEdition => Edition.Free;
        public bool InstallPrinter => true;
    }
}
