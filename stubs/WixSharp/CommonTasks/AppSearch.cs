// Stand-in for WixSharp's AppSearch over Windows Installer (a host, not rebuilt): the installed products are read
// from where this stand-in's installs register them, HKLM\<UninstallKey>\<ProductCode>, with the values
// DisplayName, DisplayVersion and UpgradeCode.
using System;
using System.Linq;
using Microsoft.Win32;

namespace WixSharp.CommonTasks
{
    public static class AppSearch
    {
        public const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

        public static string[] GetRelatedProducts(string upgradeCode)
        {
            using (var uninstall = Registry.LocalMachine.OpenSubKey(UninstallKey))
            {
                if (uninstall == null)
                    return new string[0];

                return uninstall.GetSubKeyNames()
                    .Where(productCode => string.Equals(GetValue(productCode, "UpgradeCode"), upgradeCode, StringComparison.OrdinalIgnoreCase))
                    .ToArray();
            }
        }

        /// <summary>
        /// Null when no product with the upgrade code is installed.
        /// </summary>
        public static Version GetProductVersionFromUpgradeCode(string upgradeCode)
        {
            var productCode = GetRelatedProducts(upgradeCode).FirstOrDefault();
            return productCode == null ? null : new Version(GetValue(productCode, "DisplayVersion"));
        }

        public static string GetProductName(string productCode)
        {
            return GetValue(productCode, "DisplayName");
        }

        private static string GetValue(string productCode, string name)
        {
            using (var product = Registry.LocalMachine.OpenSubKey(UninstallKey + @"\" + productCode))
                return product?.GetValue(name) as string;
        }
    }
}
