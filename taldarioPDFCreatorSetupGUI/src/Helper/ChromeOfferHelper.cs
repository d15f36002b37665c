/*
 * Decides whether the setup shows a Chrome offer checkbox, and ShowChromeCheckbox re-evaluates
 * this on every read. The result is false once the clock passes a fixed cutoff date, for any
 * edition whose name differs from the free edition's, or when Chrome is found installed. Otherwise
 * it is true. The checks run in that order and stop at the first that fails.
 */
using System;
using SystemInterface.IO;
using SystemInterface.Microsoft.Win32;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public class ChromeOfferHelper : IChromeOfferHelper
    {
        private readonly IEditionProperties _editionProperties;
        private readonly IRegistry _registry;
        private readonly IFile _file;

        private readonly DateTime _maxCheckboxDate = new DateTime(2021, 1,1);

        public ChromeOfferHelper(IEditionProperties editionProperties, IRegistry registry, IFile file)
        {
            _editionProperties = editionProperties;
            _registry = registry;
            _file = file;
        }

        private bool TestForChrome()
        {
            if (DateTime.Now > _maxCheckboxDate)
                return false;

            if (!IsFreeEdition())
                return false;

            if (ChromeIsInstalled())
                return false;

            return OfferIsActive();
        }

        private bool IsFreeEdition()
        {
            return _editionProperties.EditionName == new FreeEditionProperties().EditionName;
        }

        private bool ChromeIsInstalled()
        {
            try
            {
                // Chrome counts as installed only if this App Paths key has a default value and a
                // file exists at that path. A missing key gives null through the null-conditional,
                // and any exception counts as not installed.
                using (var subKey = _registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\chrome.exe"))
                {
                    var path = subKey?.GetValue("");
                    if (path is not null && _file.Exists(path.ToString()))
                            return true;

                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        private bool OfferIsActive()
        {
            return true;
        }

        public bool ShowChromeCheckbox => TestForChrome();
    }
}
