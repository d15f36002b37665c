using System;
using Translatable;

namespace taldario.PDFCreator.Setup.Helper.Translations
{
    public interface ITranslationUpdater
    {
        /// <summary>
        /// Calls back with a translation factory now, and again whenever the language changes.
        /// </summary>
        void RegisterAndSetTranslation(Action<ITranslationFactory> setTranslation);
    }
}
