/*
 * Reports whether an install from the older Inno Setup based setup exists.
 */
namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IInnoSetupHelper
    {
        bool IsPdfcreatorInnoSetupInstalled();
    }
}
