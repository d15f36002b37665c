using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public class UserInputHelper : IUserInputHelper
    {
        private readonly IInstallDirectoryHelper _installDirectoryHelper;

        public UserInputHelper(IInstallDirectoryHelper installDirectoryHelper)
        {
            _installDirectoryHelper = installDirectoryHelper;
        }

        /// <summary>
        /// The product is always installed into a folder of its own name.
        /// </summary>
        public void ApplyRestrictions(UserInput userInput)
        {
            userInput.InstallDirectory = _installDirectoryHelper.EnsurePDFCreatorFolder(userInput.InstallDirectory);
        }
    }
}
