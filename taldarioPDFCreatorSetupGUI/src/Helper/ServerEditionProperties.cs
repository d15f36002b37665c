/*
 * Describes the Server edition: a printer is always installed, and the name comes from
 * Shared.PDFCreatorEdition for Edition.Server.
 */
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public class ServerEditionProperties : IEditionProperties
    {
        public string EditionName => Shared.PDFCreatorEdition.GetFullEditionName(PDFCreatorEdition);
        public Edition PDFCreatorEdition => Edition.Server;
        public bool InstallPrinter => true;
    }
}
