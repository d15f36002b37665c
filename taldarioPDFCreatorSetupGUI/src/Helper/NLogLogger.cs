/*
 * Adapts an NLog logger to the shared ILogger interface. Instances come only from CreateLogger,
 * and each message is written at Info level.
 */
using NLog;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public class NLogLogger : Shared.Helper.ILogger
    {
        private readonly Logger _logger;

        private NLogLogger(Logger logger)
        {
            _logger = logger;
        }

        public void Log(string message)
        {
            _logger.Info(message);
        }

        public static NLogLogger CreateLogger()
        {
            return new NLogLogger(LogManager.GetCurrentClassLogger());
        }
    }
}
