/*
 * Lists the names of installed printers that use the product's port.
 */
using System.Collections.Generic;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IPrinterHelper
    {
        List<string> GetPdfCreatorPrinters();
    }
}
