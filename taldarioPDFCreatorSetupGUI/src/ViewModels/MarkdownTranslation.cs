/*
 * Holds a default Markdown text: a PDFCreator heading and one sentence.
 */
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class MarkdownTranslation : ITranslatable
    {
        public string MarkdownText { get; private set; } = "# PDFCreator\nThe setup installs PDFCreator and its printer.";
    }
}
