/*
 * Drives the whole MSI install for the setup GUI. RunInstall first runs the pre-install tasks: it
 * applies input restrictions, records existing PDFCreator printers, backs up registry settings,
 * and uninstalls a same-version product through msiexec while keeping license data. It then starts
 * the WixSharp install, awaits its completion event and checks the exit code. The post-install
 * tasks reinstall missing printers, handle PDF Architect, restore settings and store the setup
 * language. InitSetup must be called before RunInstall. Progress and the current step are reported
 * through ProgressPercentageChanged and CurrentActionChanged.
 */
using NLog;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Helper;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using SystemInterface.Diagnostics;
using SystemInterface.Microsoft.Win32;
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.Installer
{
    public class SetupRunner
        : ISetupRunner
    {
        /// <summary>
        /// Value names under the HKLM PDFCreator key that SaveLicenseData and RestoreLicenseData
        /// carry across a same-version uninstall.
        /// </summary>
        private const string LicenseRegKey = "License";
        private const string LsaRegKey = "LSA";

        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly ISetupParamsHelper _setupParamsHelper;
        private readonly IInnoSetupHelper _innoSetupHelper;
        private readonly IPrinterHelper _printerHelper;
        private readonly IPrinterInstaller _printerInstaller;
        private readonly ISettingsBackup _settingsBackup;
        private readonly IPdfArchitectTool _pdfArchitectTool;
        private readonly IEditionProperties _editionProperties;
        private readonly IUserInputHelper _userInputHelper;
        private readonly IAppSearchWrapper _appSearchWrapper;
        private readonly IWixSharpSetup _wixSharpSetup;
        private readonly IProcessStarter _processStarter;
        private SetupRunnerTranslation _translation;
        /// <summary>
        /// Printer names recorded before the MSI runs. They are compared with the names found
        /// afterwards to detect printers the install removed.
        /// </summary>
        private List<string> _previouslyInstalledPrinters = new List<string>();
        private IRegistry _registry;
        /// <summary>
        /// These fields hold license data only between SaveLicenseData and RestoreLicenseData. An
        /// empty license key means nothing was saved, so nothing is restored.
        /// </summary>
        private string _licenseKey = "";
        private string _lsa = "";

        public SetupRunner(ISetupParamsHelper setupParamsHelper, IInnoSetupHelper innoSetupHelper, IPrinterHelper printerHelper,
            IPrinterInstaller printerInstaller, ISettingsBackup settingsBackup,
            IPdfArchitectTool pdfArchitectTool, IEditionProperties editionProperties, IUserInputHelper userInputHelper, ITranslationFactory translationFactory,
            IAppSearchWrapper appSearchWrapper, IWixSharpSetup wixSharpSetup, IProcessStarter processStarter, IRegistry registry)
        {
            _setupParamsHelper = setupParamsHelper;
            _innoSetupHelper = innoSetupHelper;
            _printerHelper = printerHelper;
            _printerInstaller = printerInstaller;
            _settingsBackup = settingsBackup;
            _pdfArchitectTool = pdfArchitectTool;
            _editionProperties = editionProperties;
            _userInputHelper = userInputHelper;
            _appSearchWrapper = appSearchWrapper;
            _wixSharpSetup = wixSharpSetup;
            _processStarter = processStarter;
            _registry = registry;

            // The translation object is replaced whenever the factory reports a language change,
            // so strings read later follow the current language.
            _translation = translationFactory.CreateTranslation<SetupRunnerTranslation>();
            translationFactory.TranslationChanged += delegate
            {
                _translation = translationFactory.UpdateOrCreateTranslation(_translation);
            };
        }

        /// <summary>
        /// Must run before RunInstall or any property such as VersionString, because the wrapper
        /// throws until its setup has been created.
        /// </summary>
        public void InitSetup()
        {
            _wixSharpSetup.InitSetup();
        }

        public event EventHandler<ProgressEventArgs> ProgressPercentageChanged;

        public event EventHandler<string> CurrentActionChanged;

        public string VersionString => _wixSharpSetup.ProductVersion;
        public string LogFile => _wixSharpSetup.LogFile;
        public int MsiErrorCode => _wixSharpSetup.MsiErrorCode;

        /// <summary>
        /// MSI action names go only to the log; the text shown to the user is set through
        /// UpdateCurrentAction instead.
        /// </summary>
        private void UpdateInstallAction(string msiAction)
        {

            _logger.Info($"MSI Action: {msiAction}");
        }

        private void UpdateCurrentAction(string action)
        {
            CurrentActionChanged?.Invoke(this, action);
        }

        /// <summary>
        /// Passes the MSI position and total through unchanged, so any scaling to a percentage
        /// happens in ProgressEventArgs or its consumers.
        /// </summary>
        private void HandleMsiProgressChanged(IWixSharpSetup msiSetup)
        {
            ProgressPercentageChanged?.Invoke(this,
                new ProgressEventArgs(msiSetup.ProgressCurrentPosition,
                    msiSetup.ProgressTotal));
        }
        
        /// <summary>
        /// Runs msiexec silently with the same elevation as this process to remove the product
        /// found by the upgrade code, and returns its exit code. With dontRevokeLicense,
        /// DONTREVOKELICENSE=1 is placed before the switches. If no related product is found, the
        /// product code is empty and the arguments end in "/x".
        /// </summary>
        private async Task<int> UninstallMsi(bool dontRevokeLicense)
        {
            _logger.Info("Starting Deinstallation");
            UpdateCurrentAction(_translation.UninstallingPDFCreator);

            var productCode = _appSearchWrapper.GetProductCodeFromUpgradeCode();

            var args = $"/qn /x{productCode}";
            if (dontRevokeLicense)
            {
                args = "DONTREVOKELICENSE=1 " + args;
            }

            var uninstallProcessInfo = new ProcessStartInfo
            {
                FileName = "msiexec.exe",
                RedirectStandardInput = true,
                RedirectStandardOutput = false,
                Arguments = args,
                UseShellExecute = false,
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden
            };

            var p = _processStarter.StartWithSameElevation(uninstallProcessInfo);
            // WaitForExit blocks, so it runs on the thread pool, and this method resumes only
            // after msiexec has ended.
            await Task.Run(() => p.WaitForExit());

            // Marks the wrapper as not installed whatever the exit code is. The caller judges
            // success separately by querying the installed version again.
            _wixSharpSetup.IsCurrentlyInstalled = false; 

            _logger.Info("MSI completed uninstallation with exit code {0}",p.ExitCode);
            return p.ExitCode;
        }

        public async Task<InstallResult> RunInstall(UserInput userInput)
        {
            _logger.Info("Starting installation");
            // Exit codes treated as success: 0, and the Windows Installer codes for success with a
            // restart started (1641) or required (3010).
            int[] acceptedResultCodes = { 0, 1641, 3010 };

            // Printers and settings must be captured before the MSI runs, because a same-version
            // uninstall would remove them. They also restrict the install directory, which the MSI
            // arguments must already hold.
            var preInstallResult = await RunPreInstallTasks(userInput);
            if (preInstallResult.SetupResult != SetupResult.Success)
                return preInstallResult;

            var args = _setupParamsHelper.GetSetupArgs(userInput);

            // An older Inno Setup based install adds UPDATEPRINTER=TRUE to the MSI arguments. The
            // "updating" text it shows is replaced by the "installing" text a few lines later.
            if (_innoSetupHelper.IsPdfcreatorInnoSetupInstalled())
            {
                _logger.Info("Found an Inno Setup installation");
                UpdateCurrentAction(_translation.UpdatingPDFCreator);
                args += " UPDATEPRINTER=TRUE";
            }

            _logger.Info("MSI arguments: " + args);

            UpdateCurrentAction(_translation.InstallingPDFCreator);
            _logger.Info("Execute MSI");

            // StartInstall returns before the install ends, so completion is awaited through
            // SetupComplete. The handlers are removed from the shared wrapper once it has ended.
            var tcs = new TaskCompletionSource<bool>();
            EventHandler actionStarted = (sender, a) => { UpdateInstallAction(_wixSharpSetup.CurrentActionName); };
            EventHandler progressChanged = (sender, a) => { HandleMsiProgressChanged(_wixSharpSetup); };
            EventHandler setupComplete = (sender, a) => { tcs.SetResult(true); };
            _wixSharpSetup.ActionStarted += actionStarted;
            _wixSharpSetup.ProgressChanged += progressChanged;
            _wixSharpSetup.SetupComplete += setupComplete;
            _wixSharpSetup.StartInstall(args);

            await tcs.Task;
            _wixSharpSetup.ActionStarted -= actionStarted;
            _wixSharpSetup.ProgressChanged -= progressChanged;
            _wixSharpSetup.SetupComplete -= setupComplete;

            // Any code outside the accepted list returns GenericMsiError at once, so the
            // post-install tasks do not run and printers and settings are not restored.
            if (!acceptedResultCodes.Contains(MsiErrorCode))
            {
                _logger.Error("MSI failed with exit code {0}", MsiErrorCode);
                return new InstallResult(MsiErrorCode, ExitReason.GenericMsiError, SetupResult.Failed);
            }

            _logger.Info("MSI completed successfully with exit code {0}", MsiErrorCode);

            return await RunPostInstallTasks(userInput);
        }

        private bool SameVersionInstalled()
        {
            var setupVersion = new Version(VersionString);
            var versionInstalled = _appSearchWrapper.GetProductVersionFromUpgradeCode();
            if (versionInstalled == null)
            {
                return false;
            }
            return setupVersion == versionInstalled;
        }

        /// <summary>
        /// True if any related product's name equals the full name of the given edition, ignoring
        /// case. A null or empty product list gives false.
        /// </summary>
        private bool IsEditionInstalled(Edition edition)
        {
            var relatedProducts = _appSearchWrapper.GetRelatedProducts();
            if (relatedProducts == null || relatedProducts.Length == 0)
            {
                return false;
            }

            foreach (var relatedProduct in relatedProducts)
            {
                var productName = _appSearchWrapper.GetProductName(relatedProduct);
                var fullEditionName = PDFCreatorEdition.GetFullEditionName(edition);
                if (productName.Equals(fullEditionName, StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Copies the License and LSA values from the HKLM PDFCreator key into fields, using an
        /// empty string as the default for a missing value. Any exception is logged and leaves the
        /// fields as they were.
        /// </summary>
        private void SaveLicenseData()
        {
            try
            {
                _licenseKey = _registry.GetValue(ProjectConstants.RegkeyHklmPDFCreator, LicenseRegKey, "").ToString();
                _lsa = _registry.GetValue(ProjectConstants.RegkeyHklmPDFCreator, LsaRegKey, "").ToString();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "An error occured in SaveLicenseData");
            }
        }

        /// <summary>
        /// Writes both values back only when a license key was saved. The LSA value is written even
        /// if it is empty.
        /// </summary>
        private void RestoreLicenseData()
        {
            try
            {
                if (!string.IsNullOrEmpty(_licenseKey))
                {
                    _registry.SetValue(ProjectConstants.RegkeyHklmPDFCreator, LicenseRegKey, _licenseKey);
                    _registry.SetValue(ProjectConstants.RegkeyHklmPDFCreator, LsaRegKey, _lsa);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "An error occured in RestoreLicenseData");
            }
        }

        /// <summary>
        /// Returns Success unless a same-version uninstall leaves that version still installed. In
        /// that case it returns the msiexec exit code with MsiUninstallFailed.
        /// </summary>
        private async Task<InstallResult> RunPreInstallTasks(UserInput userInput)
        {
            _logger.Info("Run RunPreInstallTasks");
            UpdateCurrentAction(_translation.BackupSettingsAndPrinters);

            _userInputHelper.ApplyRestrictions(userInput);
            CollectCurrentPrinters();

            _settingsBackup.StoreSettings();

            // A product of the same version must be removed first. For Desktop and Server, the
            // uninstall is told not to revoke the license if that same edition is installed.
            // Otherwise the license values are saved now and written back after the uninstall.
            if (SameVersionInstalled())
            {
                bool dontRevokeLicense = false;
                if (_editionProperties.PDFCreatorEdition == Edition.Desktop ||
                    _editionProperties.PDFCreatorEdition == Edition.Server)
                {
                    if (IsEditionInstalled(_editionProperties.PDFCreatorEdition))
                        dontRevokeLicense = true;
                    else
                    {
                        //Save License and LSA Data from Registry
                        SaveLicenseData();
                    }
                }

                var result = await UninstallMsi(dontRevokeLicense);
                // The uninstall is judged by re-checking the installed version, not by the msiexec
                // exit code.
                if (SameVersionInstalled())
                {
                    _logger.Error("Failed to uninstall the current PDFCreator.");
                    return new InstallResult(result, ExitReason.MsiUninstallFailed, SetupResult.Failed);
                }

                if (_editionProperties.PDFCreatorEdition == Edition.Desktop ||
                    _editionProperties.PDFCreatorEdition == Edition.Server)
                {
                    //Restore License and LSA Data from Registry
                    if (!dontRevokeLicense)
                        RestoreLicenseData();
                }
            }

            return new InstallResult(0, ExitReason.Success, SetupResult.Success);
        }

        /// <summary>
        /// A printer failure does not stop the remaining steps. It sets the result to
        /// SuccessWithProblems with code -1, which the later ??= keeps; otherwise the result
        /// carries the MSI exit code.
        /// </summary>
        private async Task<InstallResult> RunPostInstallTasks(UserInput userInput)
        {
            _logger.Info("Run RunPostInstallTasks");
            InstallResult result = null;
            if (!await InstallPrinter(userInput))
            {
                result = new InstallResult(-1, ExitReason.PrinterError, SetupResult.SuccessWithProblems);
            }

            CopyOrInstallArchitect(userInput);

            _settingsBackup.RestoreSettings();

            result ??= new InstallResult(MsiErrorCode, ExitReason.Success, SetupResult.Success);

            // Runs after the result is fixed, and its failures are only logged, so it never
            // changes the outcome.
            WriteSetupLanguageToRegistry(userInput);

            return result;
        }

        private void WriteSetupLanguageToRegistry(UserInput userInput)
        {
            try
            {
                // Opens the key for writing through Microsoft.Win32.Registry directly instead of
                // the injected IRegistry. A missing key gives null, and the write is skipped.
                using var pdfCreatorKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(ProjectConstants.RegistrySettingsPath, true);
                pdfCreatorKey?.SetValue("SetupLanguage", userInput.LanguageIso2LetterCode);
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, "Could not write setup language to registry!");
            }
        }

        /// <summary>
        /// Neither call's outcome is checked, so PDF Architect handling cannot change the install
        /// result.
        /// </summary>
        private void CopyOrInstallArchitect(UserInput userInput)
        {
            if (userInput.PdfArchitectIsSelected)
            {
                _logger.Info("Installing PDF Architect (in background)");
                _pdfArchitectTool.CopyAndInstallInBackground(userInput);
            }
            else
            {
                _logger.Info("Copying PDF Architect installer");
                _pdfArchitectTool.CopyInstallerToInstallDir(userInput);
            }
        }

        /// <summary>
        /// Installs printers when the edition asks for it or when printers recorded before the
        /// install are now gone; otherwise it returns true without touching printers. Progress
        /// jumps to 90 of 100 before the printer step starts.
        /// </summary>
        private async Task<bool> InstallPrinter(UserInput userInput)
        {
            var missingPrinters = GetMissingPrinters();

            if (!_editionProperties.InstallPrinter && !missingPrinters.Any())
                return true;

            _logger.Info("Installing or updating printers");
            UpdateCurrentAction(_translation.InstallingPrinter);
            ProgressPercentageChanged?.Invoke(this, new ProgressEventArgs(90, 100)); // Speedup when printers are correct

            return await _printerInstaller.InstallOrUpdatePrinterIfRequired(userInput.InstallDirectory, missingPrinters);
        }

        private void CollectCurrentPrinters()
        {
            _previouslyInstalledPrinters = _printerHelper.GetPdfCreatorPrinters();
            _logger.Info("Current PDFCreator printers: " + string.Join(",", _previouslyInstalledPrinters));
        }

        /// <summary>
        /// Set difference of names before minus names after, compared case-sensitively. For
        /// example, before {PDFCreator, Other} and after {PDFCreator} gives {Other}. Printers added
        /// by the install are ignored.
        /// </summary>
        private List<string> GetMissingPrinters()
        {
            var printersAfterUpdate = _printerHelper.GetPdfCreatorPrinters();

            var missingPrinters =
                _previouslyInstalledPrinters.Except(printersAfterUpdate).ToList();

            if (missingPrinters.Any())
                _logger.Warn("Missing printers: " + string.Join(",", missingPrinters));

            return missingPrinters;
        }
    }
}
