/*
 * Checks for and waits on a named system mutex, which is opened without taking ownership. Exists
 * reports true only when the mutex already existed before the call; it disposes the handle at
 * once, and any exception gives false. WaitForMutex awaits on the thread pool until the mutex can
 * be acquired, then lets it go.
 */
using NLog;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public class MutexHelper : IMutexHelper
    {
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        public bool Exists(string mutexName)
        {
            try
            {
                var (mutex, createdNew) = GetMutex(mutexName);

                using (mutex)
                {
                    var exists = !createdNew;
                    _logger.Debug($"Mutex exists: {exists}");
                    return exists;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        private (Mutex mutex, bool createdNew) GetMutex(string mutexName)
        {
            // initiallyOwned is false, so opening never takes the mutex. createdNew tells whether
            // this call made it.
            var mutex = new Mutex(false, mutexName, out var createdNew);
            return (mutex, createdNew);
        }

        public async Task WaitForMutex(string mutexName)
        {
            await Task.Run(() =>
            {
                try
                {
                    // If the mutex does not exist yet, this call creates it, and WaitOne then
                    // returns at once.
                    var (mutex, _) = GetMutex(mutexName);

                    using (mutex)
                    {
                        // Blocks a worker thread until the current owner releases the mutex, then
                        // releases it at once, as this call only waits. Errors end the wait silently.
                        mutex.WaitOne();
                        mutex.ReleaseMutex();
                        _logger.Debug("MSI Mutex was released");
                    }
                }
                catch
                {
                    // ignored
                }
            });
        }
    }
}
