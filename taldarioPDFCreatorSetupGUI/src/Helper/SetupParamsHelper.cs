using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared.Helper;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public class SetupParamsHelper : ISetupParamsHelper
    {
        /// <summary>
        /// The MSI properties for the user's choices. The install directory is quoted, as it may hold spaces.
        /// </summary>
        public string GetSetupArgs(UserInput userInput)
        {
            return $"{SessionPropertyName.InstallDir}=\"{userInput.InstallDirectory}\" {SessionPropertyName.LanguageIso2Code}={userInput.LanguageIso2LetterCode}";
        }
    }
}
