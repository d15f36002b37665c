/*
 * Normalises a chosen install path so it ends in a PDFCreator folder, and probes whether the
 * process can create folders there.
 */
using NLog;
using SystemInterface.IO;
using System;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public class InstallDirectoryHelper : IInstallDirectoryHelper
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IDirectory _directory;

        public InstallDirectoryHelper(IDirectory directory)
        {
            _directory = directory;
        }

        public string EnsurePDFCreatorFolder(string dir)
        {
            // The comparison ignores case. For example, "C:\Apps\pdfcreator" is returned as is,
            // "C:\Apps\PDFCreator\" loses its trailing backslash, and "C:\Apps" becomes
            // "C:\Apps\PDFCreator". A name that merely ends in PDFCreator, such as "MyPDFCreator",
            // also passes unchanged.
            if (dir.EndsWith("PDFCreator", StringComparison.InvariantCultureIgnoreCase))
                return dir;

            if (dir.EndsWith("PDFCreator\\", StringComparison.InvariantCultureIgnoreCase))
                return dir.TrimEnd('\\');

            return PathSafe.Combine(dir, "PDFCreator");
        }

        public bool CheckAccess(string installDirectory)
        {
            try
            {
                //Try to create a folder inside the installdirectory to check if we have access
                var tempPath = PathSafe.Combine(installDirectory, "temp");
                // Any exception from creating or deleting the "temp" subfolder is logged and turns
                // the result into false.
                _directory.CreateDirectory(tempPath);
                _directory.Delete(tempPath);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error("No access to install path: " + ex.Message);
                return false;
            }
        }
    }
}
