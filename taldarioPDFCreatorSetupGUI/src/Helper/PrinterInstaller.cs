/*
 * Adds printers by running PrinterSetup.exe from the install directory with every printer name as
 * a quoted argument, then awaits its exit off the calling thread. The list to add is the caller's
 * missing printers plus the default PDFCreator printer whenever no printer of the product exists
 * yet. An empty list returns true and starts nothing. Success means exit code 0; any exception
 * while starting or waiting is logged and gives false.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using taldario.PDFCreator.Setup.Helper;
using SystemInterface.IO;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public class PrinterInstaller : IPrinterInstaller
    {
        private const string DefaultPrinterName = "PDFCreator";

        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly IPrinterHelper _printerHelper;
        private readonly IProcessStarter _processStarter;

        public PrinterInstaller(IPrinterHelper printerHelper, IProcessStarter processStarter)
        {
            _printerHelper = printerHelper;
            _processStarter = processStarter;
        }

        /// <summary>
        /// Adds the missing printers, and the default printer when the product has no printer at all, through
        /// the product's printer tool. Returns true when there was nothing to add or the tool succeeded.
        /// </summary>
        public async Task<bool> InstallOrUpdatePrinterIfRequired(string installDirectory, List<string> missingPrinters)
        {
            // The list is copied, so adding the default printer leaves the caller's list
            // unchanged. Example: missing {A} with no product printer gives {A, PDFCreator};
            // missing {} with a printer present gives {} and returns true.
            var printersToAdd = missingPrinters.ToList();
            if (!_printerHelper.GetPdfCreatorPrinters().Any())
                printersToAdd.Add(DefaultPrinterName);

            if (!printersToAdd.Any())
                return true;

            try
            {
                var printerSetupInfo = new ProcessStartInfo
                {
                    FileName = PathSafe.Combine(installDirectory, "PrinterSetup.exe"),
                    Arguments = string.Join(" ", printersToAdd.Select(printer => $"\"{printer}\"")),
                    UseShellExecute = false,
                    CreateNoWindow = true
                };
                var process = _processStarter.StartWithSameElevation(printerSetupInfo);
                // WaitForExit blocks, so it runs on a pool thread to keep the caller's thread free
                // while the tool works.
                await Task.Run(() => process.WaitForExit());
                _logger.Info("Printer setup completed with exit code {0}", process.ExitCode);
                return process.ExitCode == 0;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Could not run the printer setup");
                return false;
            }
        }
    }
}
