/*
 * Tests single setup helpers against the real file system, registry, mutexes and NLog. Each test
 * gets a fresh temp folder and cleared product keys. The tests check folder naming and access,
 * where logs are copied for each outcome, and how a mutex wait behaves. They also check that the
 * setup wrapper refuses use before InitSetup, that the Chrome checkbox stays hidden, and the level
 * the logger writes at.
 */
using System;
using System.IO;
using System.Threading;
using NLog;
using NLog.Config;
using NLog.Targets;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Workflow;
using SystemWrapper.IO;
using SystemWrapper.Microsoft.Win32;
using WixSharp.UI;
using Xunit;

namespace taldario.PDFCreator.Setup.Tests
{
    public class HelperTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own folder, and
        /// Dispose cleans it up.
        /// </summary>
        private readonly ProductState _state = new ProductState();

        public void Dispose() => _state.Dispose();

        [Fact]
        public void InstallDirectoryHelper_EnsuresTheProductFolderAndChecksAccess()
        {
            var helper = new InstallDirectoryHelper(new DirectoryWrap());
            var file = Path.Combine(_state.Folder, "file");
            // An empty file, so no folder can ever be created at a path below it.
            File.WriteAllText(file, "");

            // A folder not ending in PDFCreator gets it appended. The next cases expect a path
            // already ending in it, in any letter case, to be kept, and a trailing backslash to be
            // dropped: C:\Apps\PDFCreator\ gives C:\Apps\PDFCreator.
            Assert.Equal(Path.Combine(_state.Folder, "PDFCreator"), helper.EnsurePDFCreatorFolder(_state.Folder));
            Assert.Equal(@"C:\Apps\pdfcreator", helper.EnsurePDFCreatorFolder(@"C:\Apps\pdfcreator"));
            Assert.Equal(@"C:\Apps\PDFCreator", helper.EnsurePDFCreatorFolder(@"C:\Apps\PDFCreator\"));
            Assert.True(helper.CheckAccess(_state.Folder));
            // No folder can exist below a file, so the access check is expected to fail.
            Assert.False(helper.CheckAccess(Path.Combine(file, "folder")));
        }

        [Fact]
        public void LoggingHelper_CopiesTheLogsToTheInstallFolderOnSuccessAndToTempOtherwise()
        {
            var loggingHelper = new LoggingHelper(new FileWrap());
            // Appends to the setup log that LoggingHelper later copies; earlier runs may have left
            // lines in it.
            File.AppendAllLines(loggingHelper.LogFilename, new[] { "setup line" });
            var msiLog = Path.Combine(_state.Folder, "msi.log");
            File.WriteAllLines(msiLog, new[] { "msi line" });
            var userInput = new UserInput { InstallDirectory = _state.Folder };
            var tempLog = Path.Combine(Path.GetTempPath(), loggingHelper.LogFilename);

            // Success copies both logs into the install folder. The second call, with a failing
            // reason and a missing MSI log, is expected to copy only the setup log to the temp
            // folder.
            loggingHelper.CopyLogFilesToFolder(userInput, ExitReason.Success, msiLog);
            loggingHelper.CopyLogFilesToFolder(userInput, ExitReason.PrinterError, msiLog + ".missing");

            var installFolderLog = File.ReadAllLines(Path.Combine(_state.Folder, loggingHelper.LogFilename));
            var tempFolderLog = File.ReadAllLines(tempLog);
            // Deleted after reading and before the assertions, so the temp folder is cleared
            // whatever they find.
            File.Delete(tempLog);
            // Only the last lines are compared, because the copied logs can hold lines from
            // earlier runs; the MSI log's line follows the setup log's line.
            Assert.Equal(new[] { "setup line", "msi line" }, new[] { installFolderLog[installFolderLog.Length - 2], installFolderLog[installFolderLog.Length - 1] });
            Assert.Equal("setup line", tempFolderLog[tempFolderLog.Length - 1]);
        }

        [Fact]
        public void MutexHelper_FollowsTheHolderOfTheMutex()
        {
            var mutexHelper = new MutexHelper();
            // A fresh name, so no other process holds this mutex.
            var name = Guid.NewGuid().ToString();
            Assert.False(mutexHelper.Exists(name));

            // Created already owned, so the helper sees the mutex and its wait cannot finish yet.
            using (var holder = new Mutex(true, name))
            {
                Assert.True(mutexHelper.Exists(name));
                var wait = mutexHelper.WaitForMutex(name);
                // The wait is still pending after 200 ms while the holder keeps the mutex.
                Assert.False(wait.Wait(200));
                holder.ReleaseMutex();
                // The wait finishes within 5 s once the mutex is released.
                Assert.True(wait.Wait(5000));
                // The holder can take the mutex again at once, so the finished wait did not keep
                // it.
                Assert.True(holder.WaitOne(0));
                holder.ReleaseMutex();
            }
        }

        [Fact]
        public void GenericSetupWrapper_ThrowsBeforeInitSetup()
        {
            // The factory throws a different message, so the asserted message shows the wrapper
            // refuses access before it ever creates the GenericSetup.
            var wrapper = new GenericSetupWrapper(new Lazy<GenericSetup>(() => throw new InvalidOperationException("created")));

            Assert.Equal("Call InitSetup before accessing properties!", Assert.Throws<InvalidOperationException>(() => wrapper.ProductVersion).Message);
        }

        [Fact]
        public void ChromeOfferHelper_ShowsNoCheckboxAfterTheOffersEnd()
        {
            // With the Free edition and the real registry and files, the checkbox is expected to
            // stay hidden.
            Assert.False(new ChromeOfferHelper(new FreeEditionProperties(), new RegistryWrap(), new FileWrap()).ShowChromeCheckbox);
        }

        [Fact]
        public void NLogLogger_LogsAtInfoLevel()
        {
            // Saves the global NLog configuration, which this test replaces.
            var previous = LogManager.Configuration;
            var target = new MemoryTarget { Layout = "${level}|${message}" };
            var configuration = new LoggingConfiguration();
            // A rule from Trace upward, so whatever level the logger uses is captured as
            // level|message.
            configuration.LoggingRules.Add(new LoggingRule("*", LogLevel.Trace, target));
            LogManager.Configuration = configuration;

            NLogLogger.CreateLogger().Log("message");

            // Restored before the assertion, so a failed check does not leave the memory target in
            // place.
            LogManager.Configuration = previous;
            // Exactly one entry is expected, written at Info.
            Assert.Equal(new[] { "Info|message" }, target.Logs);
        }
    }
}
