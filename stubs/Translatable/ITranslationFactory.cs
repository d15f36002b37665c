// Stand-in for the Translatable package (not served here): creates translation classes in the current language.
using System;

namespace Translatable
{
    public interface ITranslationFactory
    {
        event EventHandler TranslationChanged;

        T CreateTranslation<T>() where T : ITranslatable, new();

        T UpdateOrCreateTranslation<T>(T translation) where T : ITranslatable, new();
    }
}
