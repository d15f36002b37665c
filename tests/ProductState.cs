/*
 * Gives each test a fresh temp folder and clears the product's machine state before and after it.
 * That state is the uninstall entries found through the upgrade code, the settings key and the
 * printers on the product's port. Tests also use the class to write packages and to register
 * products. Because these keys are under HKEY_LOCAL_MACHINE, the tests need an elevated run.
 */
using System;
using System.IO;
using Microsoft.Win32;
using taldario.PDFCreator.Setup.Shared;
using WixSharp.CommonTasks;

namespace taldario.PDFCreator.Setup.Tests
{
    /// <summary>
    /// A temp folder of the test's own, with the product's keys removed before and after the test.
    /// </summary>
    public class ProductState : IDisposable
    {
        /// <summary>
        /// Under HKEY_LOCAL_MACHINE; each printer has a subkey with a Port value.
        /// </summary>
        public const string PrintersKey = @"SYSTEM\CurrentControlSet\Control\Print\Printers";
        /// <summary>
        /// A new GUID name for each instance, so a test does not meet an earlier test's folder.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        /// <summary>
        /// The "B" format writes the GUID in braces, which is the form put into packages and
        /// uninstall entries here.
        /// </summary>
        public readonly string UpgradeCode = ProjectConstants.UpgradeCode.ToString("B");

        /// <summary>
        /// Runs once, before the first ProductState is built, and the change lasts for the rest of
        /// the test process.
        /// </summary>
        static ProductState()
        {
            // Where the setup starts msiexec.exe from, as it does on Windows.
            Environment.SetEnvironmentVariable("PATH", AppDomain.CurrentDomain.BaseDirectory + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        }

        public ProductState()
        {
            // Clears leftovers from earlier runs before the folder is made.
            RemoveProduct();
            Directory.CreateDirectory(Folder);
        }

        public void Dispose()
        {
            RemoveProduct();
            // Recursive, so anything a test wrote into the folder is removed too.
            Directory.Delete(Folder, true);
        }

        /// <summary>
        /// A package stand-in of this edition, with its own product code.
        /// </summary>
        public string WritePackage(string productName, params string[] lines)
        {
            // A new name for each package, so several packages can sit in one folder.
            var package = Path.Combine(Folder, Guid.NewGuid() + ".msi");
            // A new product code on each call, so every package counts as a different product with
            // the same upgrade code; the version is fixed at 5.1.0.0.
            File.WriteAllLines(package, new[] { "ProductCode=" + Guid.NewGuid().ToString("B"), "ProductName=" + productName, "ProductVersion=5.1.0.0", "UpgradeCode=" + UpgradeCode });
            // The caller's lines follow the four fixed ones, for example File=Missing.exe.
            File.AppendAllLines(package, lines);
            return package;
        }

        public static void RegisterProduct(string productCode, string productName, string version)
        {
            // Creates an uninstall entry that carries the shared upgrade code, so the product
            // counts as installed although no package put it there.
            using (var product = Registry.LocalMachine.CreateSubKey(AppSearch.UninstallKey + @"\" + productCode))
            {
                product.SetValue("DisplayName", productName);
                product.SetValue("DisplayVersion", version);
                product.SetValue("UpgradeCode", ProjectConstants.UpgradeCode.ToString("B"));
            }
        }

        private void RemoveProduct()
        {
            // Each product related through the upgrade code loses its uninstall entry.
            foreach (var productCode in AppSearch.GetRelatedProducts(UpgradeCode))
                Registry.LocalMachine.DeleteSubKeyTree(AppSearch.UninstallKey + @"\" + productCode);
            // Passing false means a missing settings key is not an error.
            Registry.LocalMachine.DeleteSubKeyTree(ProjectConstants.RegistrySettingsPath, false);
            // Opened writable so that subkeys can be deleted; a missing Printers key gives null
            // and an empty loop.
            using (var printers = Registry.LocalMachine.OpenSubKey(PrintersKey, true))
            {
                foreach (var printer in printers?.GetSubKeyNames() ?? new string[0])
                {
                    // Only printers on the product's port are deleted. A printer without a Port
                    // value gives null, which never equals the port.
                    if (ProjectConstants.PrinterPort.Equals(printers.OpenSubKey(printer).GetValue("Port")))
                        printers.DeleteSubKeyTree(printer);
                }
            }
        }
    }
}
