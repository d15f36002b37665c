/*
 * Design-time MarkdownViewModel whose base is constructed with a new
 * DefaultLanguageTranslationUpdater.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    internal class DesignMarkdownViewModel : MarkdownViewModel
    {
        public DesignMarkdownViewModel() : base(new DefaultLanguageTranslationUpdater())
        {
        }
    }
}
