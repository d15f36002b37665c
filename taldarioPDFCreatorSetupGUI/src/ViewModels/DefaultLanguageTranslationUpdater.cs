using System;
using taldario.PDFCreator.Setup.Helper.Translations;
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    /// <summary>
    /// Sets the default language once; the language never changes.
    /// </summary>
    public class DefaultLanguageTranslationUpdater : ITranslationUpdater
    {
        public void RegisterAndSetTranslation(Action<ITranslationFactory> setTranslation)
        {
            setTranslation(new TranslationFactory());
        }
    }
}
