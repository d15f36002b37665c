// Stand-in for the taldario.DataStorage package (not served here): keeps a Data in a registry key. Each value
// is stored in Data under its path below the key, as "subkey\name".
using Microsoft.Win32;

namespace taldario.DataStorage.Storage
{
    public class RegistryStorage
    {
        private readonly RegistryHive _registryHive;
        private readonly string _key;
        private readonly bool _clearOnWrite;

        public RegistryStorage(RegistryHive registryHive, string key, bool clearOnWrite)
        {
            _registryHive = registryHive;
            _key = key;
            _clearOnWrite = clearOnWrite;
        }

        /// <summary>
        /// Reads every value under the key, recursively. A missing key reads nothing.
        /// </summary>
        public void ReadData(Data data)
        {
            using (var baseKey = RegistryKey.OpenBaseKey(_registryHive, RegistryView.Default))
            using (var key = baseKey.OpenSubKey(_key))
            {
                if (key != null)
                    ReadKey(key, "", data);
            }
        }

        private void ReadKey(RegistryKey key, string prefix, Data data)
        {
            foreach (var name in key.GetValueNames())
                data.SetValue(prefix + name, key.GetValue(name).ToString());

            foreach (var subKeyName in key.GetSubKeyNames())
            {
                using (var subKey = key.OpenSubKey(subKeyName))
                    ReadKey(subKey, prefix + subKeyName + @"\", data);
            }
        }

        public void WriteData(Data data)
        {
            using (var baseKey = RegistryKey.OpenBaseKey(_registryHive, RegistryView.Default))
            {
                if (_clearOnWrite)
                    baseKey.DeleteSubKeyTree(_key, false);

                foreach (var value in data.Values)
                {
                    var separator = value.Key.LastIndexOf('\\');
                    var subKeyPath = separator < 0 ? _key : _key + @"\" + value.Key.Substring(0, separator);
                    using (var key = baseKey.CreateSubKey(subKeyPath))
                        key.SetValue(value.Key.Substring(separator + 1), value.Value);
                }
            }
        }
    }
}
