/*
 * Adds printers for an install directory when needed, and gives an awaitable true or false for
 * success.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IPrinterInstaller
    {
        Task<bool> InstallOrUpdatePrinterIfRequired(string installDirectory, List<string> missingPrinters);
    }
}
