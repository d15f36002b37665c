/*
 * Holds the default English texts of the steps the runner announces through CurrentActionChanged.
 * The tests compare the announced actions with a new instance, so changing a text here changes
 * what they expect.
 */
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.Installer
{
    public class SetupRunnerTranslation : ITranslatable
    {
        public string BackupSettingsAndPrinters { get; private set; } = "Backing up settings and printers";
        public string UninstallingPDFCreator { get; private set; } = "Uninstalling PDFCreator";
        public string UpdatingPDFCreator { get; private set; } = "Updating PDFCreator";
        public string InstallingPDFCreator { get; private set; } = "Installing PDFCreator";
        public string InstallingPrinter { get; private set; } = "Installing printer";
    }
}
