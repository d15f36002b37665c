// Stand-in for the Translatable package (not served here): marks a class whose string properties are translated texts.
namespace Translatable
{
    public interface ITranslatable
    {
    }
}
