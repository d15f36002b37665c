/*
 * Tests whether a named mutex exists, and gives a task to await it by name.
 */
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IMutexHelper
    {
        bool Exists(string mutexName);
        Task WaitForMutex(string mutexName);
    }
}
