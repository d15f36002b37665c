// Stand-in for the Translatable package (not served here): the default language, i.e. the texts each
// translation class holds. Its language never changes, so TranslationChanged is never raised.
using System;

namespace Translatable
{
    public class TranslationFactory : ITranslationFactory
    {
        public event EventHandler TranslationChanged
        {
            add { }
            remove { }
        }

        public T CreateTranslation<T>() where T : ITranslatable, new()
        {
            return new T();
        }

        public T UpdateOrCreateTranslation<T>(T translation) where T : ITranslatable, new()
        {
            return translation == null ? CreateTranslation<T>() : translation;
        }
    }
}
