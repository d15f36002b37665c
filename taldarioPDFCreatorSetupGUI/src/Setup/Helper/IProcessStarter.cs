/*
 * Lets callers start a process and get it back as an IProcess.
 */
using System.Diagnostics;
using SystemInterface.Diagnostics;

namespace taldario.PDFCreator.Setup.Helper
{
    public interface IProcessStarter
    {
        IProcess StartWithSameElevation(ProcessStartInfo startInfo);
    }
}
