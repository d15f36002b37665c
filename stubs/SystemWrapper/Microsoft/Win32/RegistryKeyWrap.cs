// Stand-in for the SystemWrapper package (not served here): IRegistryKey over Microsoft.Win32.RegistryKey.
using SystemInterface.Microsoft.Win32;
using RegistryKey = global::Microsoft.Win32.RegistryKey;

namespace SystemWrapper.Microsoft.Win32
{
    public class RegistryKeyWrap : IRegistryKey
    {
        private readonly RegistryKey _registryKey;

        public RegistryKeyWrap(RegistryKey registryKey)
        {
            _registryKey = registryKey;
        }

        /// <summary>
        /// Null when the subkey does not exist, like RegistryKey.OpenSubKey.
        /// </summary>
        public IRegistryKey OpenSubKey(string name)
        {
            var subKey = _registryKey.OpenSubKey(name);
            return subKey == null ? null : new RegistryKeyWrap(subKey);
        }

        public object GetValue(string name) => _registryKey.GetValue(name);

        public string[] GetSubKeyNames() => _registryKey.GetSubKeyNames();

        public void Dispose() => _registryKey.Dispose();
    }
}
