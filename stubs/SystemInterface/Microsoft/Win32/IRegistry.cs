// Stand-in for the SystemInterface package (not served here): the members of Microsoft.Win32.Registry that the setup calls.
namespace SystemInterface.Microsoft.Win32
{
    public interface IRegistry
    {
        IRegistryKey LocalMachine { get; }
        object GetValue(string keyName, string valueName, object defaultValue);
        void SetValue(string keyName, string valueName, object value);
    }
}
