/*
 * Choices collected for RunInstall; Main fills them from the /DIR, /LANG and /PDFARCHITECT
 * switches.
 */
namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public class UserInput
    {
        public string InstallDirectory { get; set; }
        public string LanguageIso2LetterCode { get; set; }
        public bool PdfArchitectIsSelected { get; set; }
    }
}
