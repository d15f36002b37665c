/*
 * Runs real installs end to end through Program.Main, or through a runner built the way Main
 * builds it. The packages lie next to the test assembly or are written by ProductState. The tests
 * then check the installed files, printers, registry values, action order and result codes. Each
 * test's ProductState clears the product before and after, and because the tests share machine
 * keys they run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Win32;
using taldario.PDFCreator.Setup.GUI;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using SystemWrapper.Microsoft.Win32;
using Xunit;

namespace taldario.PDFCreator.Setup.Tests
{
    public class SetupRunnerTests : IDisposable
    {
        private readonly ProductState _state = new ProductState();
        /// <summary>
        /// Default English texts; runs with language en announce these, so the action lists are
        /// compared with them.
        /// </summary>
        private readonly SetupRunnerTranslation _translation = new SetupRunnerTranslation();

        public void Dispose() => _state.Dispose();

        /// <summary>
        /// Lower-cased names make the printer comparisons independent of letter case.
        /// </summary>
        private static List<string> Printers() => new PrinterHelper(new RegistryWrap()).GetPdfCreatorPrinters().ConvertAll(printer => printer.ToLowerInvariant());

        /// <summary>
        /// Builds the runner as Main does and keeps InitSetup before RunInstall; a null onAction
        /// adds no handler.
        /// </summary>
        private Task<InstallResult> Install(IEditionProperties editionProperties, string msiFile, EventHandler<string> onAction = null)
        {
            var setupRunner = Program.CreateSetupRunner(editionProperties, msiFile);
            setupRunner.CurrentActionChanged += onAction;
            setupRunner.InitSetup();
            return setupRunner.RunInstall(new UserInput { InstallDirectory = _state.Folder, LanguageIso2LetterCode = "en" });
        }

        [Fact]
        public async Task FirstInstall_InstallsTheProductItsPrinterAndTheSetupLanguage()
        {
            // No edition switch, so the Free package next to the test assembly is installed into a
            // PDFCreator subfolder of the temp folder.
            var exitCode = await Program.Main(new[] { "/DIR=" + _state.Folder, "/LANG=de" });

            var installDir = Path.Combine(_state.Folder, "PDFCreator");
            Assert.Equal(0, exitCode);
            // Exactly these three files are expected, sorted, including the copied setup log.
            Assert.Equal(new[] { "PDFArchitect.msi", "PDFCreator-Setup.log", "PrinterSetup.exe" }, Directory.GetFiles(installDir).Select(Path.GetFileName).OrderBy(name => name));
            Assert.Equal(new[] { "pdfcreator" }, Printers());
            // The /LANG value is stored as SetupLanguage under the product's key in
            // HKEY_LOCAL_MACHINE.
            Assert.Equal("de", Registry.GetValue(ProjectConstants.RegkeyHklmPDFCreator, "SetupLanguage", null));
            // The product found through the upgrade code carries the Free edition's name.
            Assert.Equal("PDFCreator", new AppSearchWrapper().GetProductName(new AppSearchWrapper().GetProductCodeFromUpgradeCode()));
        }

        [Fact]
        public async Task SameVersionReinstall_UninstallsFirstKeepsTheLicenseAndReaddsMissingPrinters()
        {
            // The Desktop package from the test folder is installed twice, so the second run meets
            // the same version.
            var package = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PDFCreator Desktop.msi");
            await Install(new DesktopEditionProperties(), package);
            // A value the runner must keep across the uninstall.
            Registry.SetValue(ProjectConstants.RegkeyHklmPDFCreator, "License", "KEY");
            // An extra printer on the product's port counts as one of the product's printers.
            using (var printer = Registry.LocalMachine.CreateSubKey(ProductState.PrintersKey + @"\Extra"))
                printer.SetValue("Port", ProjectConstants.PrinterPort);
            var actions = new List<string>();

            var result = await Install(new DesktopEditionProperties(), package, (sender, action) =>
            {
                actions.Add(action);
                // Deleting the extra printer once installing starts leaves it missing, so the
                // runner is expected to add it back.
                if (action == _translation.InstallingPDFCreator)
                    Registry.LocalMachine.DeleteSubKeyTree(ProductState.PrintersKey + @"\Extra");
            });

            Assert.Equal(SetupResult.Success, result.SetupResult);
            // Same version: backup, then uninstall, then install, then printer, each announced
            // once and in this order.
            Assert.Equal(new[] { _translation.BackupSettingsAndPrinters, _translation.UninstallingPDFCreator, _translation.InstallingPDFCreator, _translation.InstallingPrinter }, actions);
            Assert.Equal("KEY", Registry.GetValue(ProjectConstants.RegkeyHklmPDFCreator, "License", null));
            Assert.Equal(new[] { "extra", "pdfcreator" }, Printers().OrderBy(name => name));
        }

        [Fact]
        public async Task Failures_GiveTheirReasonAndResult()
        {
            var free = new FreeEditionProperties();

            // The extra line names a missing file, so the package install is expected to fail with
            // 1603, the general failure code of Windows Installer.
            var packageFails = await Install(free, _state.WritePackage("PDFCreator", "File=Missing.exe"));
            // A package with no extra lines installs, but the printer step is expected to fail
            // with -1.
            var printerToolFails = await Install(free, _state.WritePackage("PDFCreator"));
            // Registered after the first two runs, so only the third run meets a related product
            // with no package behind it; uninstalling that product is expected to fail.
            ProductState.RegisterProduct(Guid.NewGuid().ToString("B"), "PDFCreator", "5.1.0.0");
            var uninstallFails = await Install(free, _state.WritePackage("PDFCreator"));

            Assert.Equal((1603, ExitReason.GenericMsiError, SetupResult.Failed), (packageFails.ExitCode, packageFails.ExitReason, packageFails.SetupResult));
            Assert.Equal((-1, ExitReason.PrinterError, SetupResult.SuccessWithProblems), (printerToolFails.ExitCode, printerToolFails.ExitReason, printerToolFails.SetupResult));
            // The exit code of the failed uninstall is not checked.
            Assert.Equal((ExitReason.MsiUninstallFailed, SetupResult.Failed), (uninstallFails.ExitReason, uninstallFails.SetupResult));
        }

        [Fact]
        public async Task FailedInstall_RetriedOnTheSameRunner_EndsAgain()
        {
            // A package that fails, run twice on one runner.
            var setupRunner = Program.CreateSetupRunner(new FreeEditionProperties(), _state.WritePackage("PDFCreator", "File=Missing.exe"));
            setupRunner.InitSetup();
            await setupRunner.RunInstall(new UserInput { InstallDirectory = _state.Folder });

            // Not awaited yet, because the second run on the same runner must also finish.
            var retry = setupRunner.RunInstall(new UserInput { InstallDirectory = _state.Folder });

            // WhenAny returns whichever task finishes first, so the retry must end within 10 s;
            // its Result then does not block.
            Assert.Same(retry, await Task.WhenAny(retry, Task.Delay(10000)));
            Assert.Equal(ExitReason.GenericMsiError, retry.Result.ExitReason);
        }

        [Fact]
        public async Task Start_WithoutAFolderOrAccessToIt_InstallsNothing()
        {
            var file = Path.Combine(_state.Folder, "file");
            File.WriteAllText(file, "");

            // No arguments means no /DIR, so Main prints the usage and returns 2.
            Assert.Equal(2, await Program.Main(new string[0]));
            // No folder can be created below a file, so the access check fails with 1 before any
            // install.
            Assert.Equal(1, await Program.Main(new[] { "/DIR=" + Path.Combine(file, "folder") }));
            // No related product is registered afterwards.
            Assert.Empty(new AppSearchWrapper().GetRelatedProducts());
        }
    }
}
