// Stand-in for Windows Installer's msiexec.exe (a host, not rebuilt): "/i <package> /qn" installs a package
// stand-in as GenericSetup does; "[PROP=VALUE ...] /qn /x<ProductCode>" unregisters that product (1605 when unknown).
using System;
using System.Linq;
using Microsoft.Win32;
using WixSharp.CommonTasks;
using WixSharp.UI;

namespace msiexec
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            var install = Array.IndexOf(args, "/i");
            if (install >= 0)
            {
                var setup = new GenericSetup(args[install + 1]);
                setup.Install(string.Join(" ", args.Where(arg => arg.Contains("="))));
                return setup.MsiErrorCode;
            }

            var productCode = args.Single(arg => arg.StartsWith("/x")).Substring(2);
            using (var uninstall = Registry.LocalMachine.OpenSubKey(AppSearch.UninstallKey, true))
            {
                if (productCode == "" || uninstall?.OpenSubKey(productCode) == null)
                    return 1605;

                uninstall.DeleteSubKeyTree(productCode);
                return 0;
            }
        }
    }
}
