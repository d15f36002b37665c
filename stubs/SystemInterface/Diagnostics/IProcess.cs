// Stand-in for the SystemInterface package (not served here): the members of System.Diagnostics.Process that the setup calls.
namespace SystemInterface.Diagnostics
{
    public interface IProcess
    {
        int ExitCode { get; }
        void WaitForExit();
    }
}
