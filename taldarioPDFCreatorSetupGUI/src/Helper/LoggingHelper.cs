/*
 * Sets up NLog so that every logger writes Info and above to PDFCreator-Setup.log, and later
 * copies that log, with the MSI log appended, to a lasting place. On success the copy goes into
 * the install directory, and otherwise into the user's temp folder.
 */
using NLog;
using NLog.Config;
using NLog.Targets;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using SystemInterface.IO;
using System.IO;
using System.Linq;
using System.Text;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public class LoggingHelper : ILoggingHelper
    {
        private readonly IFile _file;

        public string LogFilename => "PDFCreator-Setup.log";

        public LoggingHelper(IFile file)
        {
            _file = file;
        }

        public void InitLogging()
        {
            var loggingConfiguration = new LoggingConfiguration();

            // GetFullPath resolves the relative name against the working directory at this moment.
            // CopyLogFilesToFolder reads LogFilename as a relative path again, so both steps
            // depend on the working directory staying the same.
            var fileTarget = new FileTarget { Name = "log", FileName = Path.GetFullPath(LogFilename) };

            loggingConfiguration.LoggingRules.Add(new LoggingRule("*", LogLevel.Info, fileTarget));

            LogManager.Configuration = loggingConfiguration;
        }

        public void CopyLogFilesToFolder(UserInput userInput, ExitReason exitReason, string msiLogFile)
        {
            try
            {
                var logTargetDir = exitReason.IsSuccess() ? userInput.InstallDirectory : Path.GetTempPath();
                var logLines = _file.ReadAllLines(LogFilename, Encoding.UTF8).ToList();

                // The MSI log is optional: a null or missing path leaves only the setup log lines
                // in the copy.
                if (msiLogFile is not null && _file.Exists(msiLogFile))
                {
                    var msiLog = _file.ReadAllLines(msiLogFile);
                    logLines.AddRange(msiLog);
                }

                var logTargetPath = PathSafe.Combine(logTargetDir, LogFilename);

                _file.WriteAllLines(logTargetPath, logLines.ToArray());
            }
            catch
            {
                //do nothing; log will be in temp directory or not exist at all if this fails
            }
        }
    }
}
