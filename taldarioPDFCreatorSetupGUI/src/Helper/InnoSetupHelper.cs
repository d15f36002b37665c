using SystemInterface.Microsoft.Win32;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public class InnoSetupHelper : IInnoSetupHelper
    {
        private readonly IRegistry _registry;

        public InnoSetupHelper(IRegistry registry)
        {
            _registry = registry;
        }

        /// <summary>
        /// An install by the old Inno Setup based setup leaves its uninstall key behind.
        /// </summary>
        public bool IsPdfcreatorInnoSetupInstalled()
        {
            using (var key = _registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\PDFCreator_is1"))
                return key is not null;
        }
    }
}
