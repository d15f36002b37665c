using System.Diagnostics;
using SystemInterface.Diagnostics;
using SystemWrapper.Diagnostics;

namespace taldario.PDFCreator.Setup.Helper
{
    public class ProcessStarter : IProcessStarter
    {
        /// <summary>
        /// The setup already runs elevated, so the process is started as it is.
        /// </summary>
        public IProcess StartWithSameElevation(ProcessStartInfo startInfo)
        {
            return new ProcessWrap(Process.Start(startInfo));
        }
    }
}
