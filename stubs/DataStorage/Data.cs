// Stand-in for the taldario.DataStorage package (not served here): a key/value store of texts.
using System.Collections.Generic;

namespace taldario.DataStorage
{
    public class Data
    {
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        private Data()
        {
        }

        public static Data CreateDataStorage()
        {
            return new Data();
        }

        public IReadOnlyDictionary<string, string> Values => _values;

        public void SetValue(string key, string value)
        {
            _values[key] = value;
        }
    }
}
