/*
 * Runs the setup from the command line and returns the runner's exit code as the process exit
 * code. It reads the switches into a UserInput and an Edition, checks them, and waits for any
 * other Windows Installer run. It then builds a SetupRunner for the edition's package and awaits
 * its install. Action and progress events are printed to the console, and the log files are copied
 * by outcome. The tests also call Main and CreateSetupRunner directly.
 */
using System;
using System.Threading.Tasks;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Helper;
using taldario.PDFCreator.Setup.Shared;
using SystemInterface.IO;
using SystemWrapper.IO;
using SystemWrapper.Microsoft.Win32;
using Translatable;
using WixSharp.UI;

namespace taldario.PDFCreator.Setup.GUI
{
    /// <summary>
    /// Runs the setup without windows: the switches take the place of the setup pages.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Windows Installer holds this machine-wide mutex while an installation runs; the Global
        /// prefix makes it visible across sessions.
        /// </summary>
        private const string MsiMutexName = @"Global\_MSIExecute";

        public static async Task<int> Main(string[] args)
        {
            // Logging is set up first, but only a run that reaches the end copies the log files
            // below.
            var loggingHelper = new LoggingHelper(new FileWrap());
            loggingHelper.InitLogging();

            // Without switches, the language is en and the edition is Free.
            var userInput = new UserInput { LanguageIso2LetterCode = "en" };
            var edition = Edition.Free;
            foreach (var arg in args)
            {
                // Takes the text after the first '=', so /DIR=C:\a=b gives C:\a=b. With no '=',
                // IndexOf returns -1 and value is the whole argument; only /PDFARCHITECT meets
                // that case, and it ignores value.
                var value = arg.Substring(arg.IndexOf('=') + 1);
                // Prefixes ignore case, unknown switches are skipped, and a repeated switch
                // overrides the earlier one. /PDFARCHITECT must match whole. /EDITION=server
                // parses to Server, while a name outside Edition makes Enum.Parse throw.
                if (arg.StartsWith("/DIR=", StringComparison.OrdinalIgnoreCase))
                    userInput.InstallDirectory = value;
                else if (arg.StartsWith("/LANG=", StringComparison.OrdinalIgnoreCase))
                    userInput.LanguageIso2LetterCode = value;
                else if (arg.Equals("/PDFARCHITECT", StringComparison.OrdinalIgnoreCase))
                    userInput.PdfArchitectIsSelected = true;
                else if (arg.StartsWith("/EDITION=", StringComparison.OrdinalIgnoreCase))
                    edition = (Edition)Enum.Parse(typeof(Edition), value, true);
            }

            // Only a missing /DIR stops here, with exit code 2, before anything else is touched.
            if (userInput.InstallDirectory is null)
            {
                Console.WriteLine("Usage: taldario.PDFCreator.Setup.GUI.exe /DIR=<folder> [/LANG=<iso2>] [/PDFARCHITECT] [/EDITION=Free|Desktop|Server]");
                return 2;
            }

            var mutexHelper = new MutexHelper();
            // Waits only while another installation holds the mutex; the helper tests show the
            // wait ends once the mutex is released and does not keep it.
            if (mutexHelper.Exists(MsiMutexName))
            {
                Console.WriteLine("Waiting for another installation to finish...");
                await mutexHelper.WaitForMutex(MsiMutexName);
            }

            var installDirectoryHelper = new InstallDirectoryHelper(new DirectoryWrap());
            // Checked after the wait; a folder that cannot be reached ends with exit code 1 and
            // installs nothing.
            if (!installDirectoryHelper.CheckAccess(userInput.InstallDirectory))
            {
                Console.WriteLine("No access to " + userInput.InstallDirectory);
                return 1;
            }

            var editionProperties = CreateEditionProperties(edition);
            // The package sits next to the executable and is named after the edition, followed by
            // .msi.
            var setupRunner = CreateSetupRunner(editionProperties, PathSafe.Combine(AppDomain.CurrentDomain.BaseDirectory, editionProperties.EditionName + ".msi"));
            // Both handlers are attached before InitSetup, so every announced action and progress
            // step reaches the console.
            setupRunner.CurrentActionChanged += (sender, action) => Console.WriteLine(action);
            setupRunner.ProgressPercentageChanged += (sender, progress) => Console.WriteLine($"Progress: {progress.Current}/{progress.Total}");
            // Must come before RunInstall, because the setup wrapper throws when its properties
            // are read before InitSetup.
            setupRunner.InitSetup();
            var result = await setupRunner.RunInstall(userInput);

            // The tests show where the logs go: the install folder on success and the temp folder
            // otherwise, with the MSI log appended when it exists.
            loggingHelper.CopyLogFilesToFolder(userInput, result.ExitReason, setupRunner.LogFile);
            Console.WriteLine($"Setup finished: {result.SetupResult} ({result.ExitReason}), exit code {result.ExitCode}");
            // The runner's code becomes the exit code, for example 0 on success or 1603 when the
            // package install fails.
            return result.ExitCode;
        }

        public static IEditionProperties CreateEditionProperties(Edition edition)
        {
            // Free and any value not listed, such as an undefined number parsed from /EDITION,
            // fall to the default arm.
            return edition switch
            {
                Edition.Desktop => new DesktopEditionProperties(),
                Edition.Server => new ServerEditionProperties(),
                _ => new FreeEditionProperties()
            };
        }

        /// <summary>
        /// Joins the runner with the real helpers, installing the given package.
        /// </summary>
        public static SetupRunner CreateSetupRunner(IEditionProperties editionProperties, string msiFile)
        {
            // One registry wrapper and one process starter are shared by all helpers, and one
            // PrinterHelper is shared by the runner and the PrinterInstaller.
            var registry = new RegistryWrap();
            var processStarter = new ProcessStarter();
            var printerHelper = new PrinterHelper(registry);
            // The Lazy leaves the package unread until the wrapper first needs it, which is after
            // InitSetup.
            return new SetupRunner(new SetupParamsHelper(), new InnoSetupHelper(registry), printerHelper,
                new PrinterInstaller(printerHelper, processStarter), new SettingsBackup(),
                new PdfArchitectTool(new FileWrap(), processStarter), editionProperties,
                new UserInputHelper(new InstallDirectoryHelper(new DirectoryWrap())), new TranslationFactory(),
                new AppSearchWrapper(), new GenericSetupWrapper(new Lazy<GenericSetup>(() => new GenericSetup(msiFile))),
                processStarter, registry);
        }
    }
}
