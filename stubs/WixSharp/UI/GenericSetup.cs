// Stand-in for WixSharp's GenericSetup over Windows Installer (a host, not rebuilt). A package stand-in is a
// text file of Name=Value lines: ProductCode, ProductName, ProductVersion, UpgradeCode, any number of File
// (a file beside the package that the install copies into INSTALLDIR) and RegistryKey (a HKLM key it creates).
// The install registers the product where AppSearch reads it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Win32;
using WixSharp.CommonTasks;

namespace WixSharp.UI
{
    public class GenericSetup
    {
        private readonly string _msiFile;
        private readonly ILookup<string, string> _package;

        public GenericSetup(string msiFile, bool enableLoging = true)
        {
            _msiFile = Path.GetFullPath(msiFile);
            _package = File.ReadAllLines(_msiFile)
                .Select(line => line.Split(new[] { '=' }, 2))
                .ToLookup(pair => pair[0], pair => pair[1]);
            ProductVersion = _package["ProductVersion"].First();
            IsCurrentlyInstalled = AppSearch.GetProductName(ProductCode) != null;
            if (enableLoging)
                LogFile = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(_msiFile) + "-msi.log");
        }

        private string ProductCode => _package["ProductCode"].First();

        public bool IsCurrentlyInstalled { get; set; }
        public string CurrentActionName { get; private set; }
        public int ProgressCurrentPosition { get; private set; }
        public int ProgressTotal { get; private set; }
        public string ProductVersion { get; }
        public string LogFile { get; }
        public int MsiErrorCode { get; private set; }

        public event EventHandler ActionStarted;
        public event EventHandler ProgressChanged;
        public event Action SetupComplete;

        /// <summary>
        /// Returns at once; SetupComplete tells when the install has ended.
        /// </summary>
        public void StartInstall(string msiParams)
        {
            Task.Run(() => Install(msiParams));
        }

        /// <summary>
        /// Installs on the calling thread. A step that fails ends the install with 1603.
        /// </summary>
        public void Install(string msiParams)
        {
            var properties = Regex.Matches(msiParams, "(\\w+)=(\"[^\"]*\"|\\S*)").Cast<Match>()
                .ToDictionary(match => match.Groups[1].Value, match => match.Groups[2].Value.Trim('"'));
            var log = new List<string> { $"Installing {_msiFile} with: {msiParams}" };
            var steps = new (string Name, Action Run)[]
            {
                ("InstallFiles", () => CopyFiles(properties)),
                ("WriteRegistryValues", () => _package["RegistryKey"].ToList().ForEach(key => Registry.LocalMachine.CreateSubKey(key).Dispose())),
                ("RegisterProduct", RegisterProduct)
            };
            // The total is the count of these three steps, not the progress ticks that Windows
            // Installer sends to WixSharp's GenericSetup.
            ProgressTotal = steps.Length;
            ProgressCurrentPosition = 0;
            try
            {
                foreach (var step in steps)
                {
                    CurrentActionName = step.Name;
                    log.Add("Action: " + step.Name);
                    ActionStarted?.Invoke(this, EventArgs.Empty);
                    step.Run();
                    ProgressCurrentPosition++;
                    ProgressChanged?.Invoke(this, EventArgs.Empty);
                }
                MsiErrorCode = 0;
                IsCurrentlyInstalled = true;
            }
            catch (Exception ex)
            {
                log.Add("Error: " + ex.Message);
                // Every failing step gives 1603 here, whereas WixSharp reports whatever error code
                // Windows Installer returns.
                MsiErrorCode = 1603;
            }
            log.Add("Exit code: " + MsiErrorCode);
            if (LogFile != null)
                File.WriteAllLines(LogFile, log);
            SetupComplete?.Invoke();
        }

        private void CopyFiles(Dictionary<string, string> properties)
        {
            foreach (var file in _package["File"])
            {
                var installDir = properties["INSTALLDIR"];
                Directory.CreateDirectory(installDir);
                File.Copy(Path.Combine(Path.GetDirectoryName(_msiFile), file), Path.Combine(installDir, file), true);
            }
        }

        private void RegisterProduct()
        {
            using (var product = Registry.LocalMachine.CreateSubKey(AppSearch.UninstallKey + @"\" + ProductCode))
            {
                product.SetValue("DisplayName", _package["ProductName"].First());
                product.SetValue("DisplayVersion", ProductVersion);
                product.SetValue("UpgradeCode", _package["UpgradeCode"].First());
            }
        }
    }
}
