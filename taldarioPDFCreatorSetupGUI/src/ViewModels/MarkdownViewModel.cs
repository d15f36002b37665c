/*
 * The constructor registers a callback that passes the current Translation, null on the first
 * call, to the factory and keeps the one it returns.
 */
using taldario.PDFCreator.Setup.Helper.Translations;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class MarkdownViewModel
    {
        public MarkdownViewModel(ITranslationUpdater translationUpdater)
        {
            translationUpdater.RegisterAndSetTranslation(translationFactory => Translation = translationFactory.UpdateOrCreateTranslation(Translation));
        }

        public MarkdownTranslation Translation { get; private set; }
    }
}
