/*
 * Design-time IChromeOfferHelper that always reports the Chrome checkbox as shown.
 */
using taldario.PDFCreator.Setup.GUI.Helper;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    public class DesignTimeChromeOfferHelper : IChromeOfferHelper
    {
        public bool ShowChromeCheckbox => true;
    }
}
