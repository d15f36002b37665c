/*
 * Finds the product's printers by reading the spooler's printer list in the registry. Each subkey
 * under Printers is a printer, and it counts when its Port value equals the product's port. A
 * missing Printers key yields an empty list. Each call builds a new list for the caller.
 */
using System.Collections.Generic;
using taldario.PDFCreator.Setup.Shared;
using SystemInterface.Microsoft.Win32;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public class PrinterHelper : IPrinterHelper
    {
        private readonly IRegistry _registry;

        public PrinterHelper(IRegistry registry)
        {
            _registry = registry;
        }

        /// <summary>
        /// The spooler lists every printer under its own key; the product's printers use the product's port.
        /// </summary>
        public List<string> GetPdfCreatorPrinters()
        {
            var printers = new List<string>();
            using (var printersKey = _registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Print\Printers"))
            {
                if (printersKey is null)
                    return printers;

                foreach (var printerName in printersKey.GetSubKeyNames())
                {
                    using (var printerKey = printersKey.OpenSubKey(printerName))
                    {
                        // Calling Equals on the constant means a null from a missing subkey or
                        // Port value counts as no match instead of throwing.
                        if (ProjectConstants.PrinterPort.Equals(printerKey?.GetValue("Port")))
                            printers.Add(printerName);
                    }
                }
            }
            return printers;
        }
    }
}
