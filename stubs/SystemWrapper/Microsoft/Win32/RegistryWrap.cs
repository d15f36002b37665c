// Stand-in for the SystemWrapper package (not served here): IRegistry over Microsoft.Win32.Registry.
using SystemInterface.Microsoft.Win32;

namespace SystemWrapper.Microsoft.Win32
{
    public class RegistryWrap : IRegistry
    {
        public IRegistryKey LocalMachine => new RegistryKeyWrap(global::Microsoft.Win32.Registry.LocalMachine);

        public object GetValue(string keyName, string valueName, object defaultValue)
        {
            return global::Microsoft.Win32.Registry.GetValue(keyName, valueName, defaultValue);
        }

        public void SetValue(string keyName, string valueName, object value)
        {
            global::Microsoft.Win32.Registry.SetValue(keyName, valueName, value);
        }
    }
}
