// Stand-in for the SystemInterface package (not served here): the members of Microsoft.Win32.RegistryKey that the setup calls.
using System;

namespace SystemInterface.Microsoft.Win32
{
    public interface IRegistryKey : IDisposable
    {
        IRegistryKey OpenSubKey(string name);
        object GetValue(string name);
        string[] GetSubKeyNames();
    }
}
