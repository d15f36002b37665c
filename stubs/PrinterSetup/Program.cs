// Stand-in for the product's printer tool (a printer driver installer, not rebuilt): adds each named printer to
// the spooler's list of printers with the product's port.
using Microsoft.Win32;
using taldario.PDFCreator.Setup.Shared;

namespace PrinterSetup
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            foreach (var printerName in args)
            {
                using (var printer = Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Control\Print\Printers\" + printerName))
                    printer.SetValue("Port", ProjectConstants.PrinterPort);
            }
            return 0;
        }
    }
}
