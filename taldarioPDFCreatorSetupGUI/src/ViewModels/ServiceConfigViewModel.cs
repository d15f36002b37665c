/*
 * Holds the service account name and password entered on the page, fills the name from Windows'
 * account picker, and checks that the account can log on as a service. When the check fails, it
 * shows a message with translated texts. The constructor gets Translation through the translation
 * updater, which may call back again when the language changes.
 */
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.Helper.Translations;
using taldario.Obsidian.Trigger;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    /// <summary>
    /// The page that asks for the account the service runs under.
    /// </summary>
    public class ServiceConfigViewModel
    {
        private readonly IDirectoryObjectPicker _directoryObjectPicker;
        private readonly IInteractionRequest _interactionRequest;
        private readonly IServiceLogonCheckHelper _serviceLogonCheckHelper;

        public ServiceConfigViewModel(ITranslationUpdater translationUpdater, IDirectoryObjectPicker directoryObjectPicker, IInteractionRequest interactionRequest, IServiceLogonCheckHelper serviceLogonCheckHelper)
        {
            _directoryObjectPicker = directoryObjectPicker;
            _interactionRequest = interactionRequest;
            _serviceLogonCheckHelper = serviceLogonCheckHelper;
            // On the first callback Translation is still null, so the factory creates it; later
            // callbacks pass the existing object to be updated. CheckLogon relies on Translation
            // being set here.
            translationUpdater.RegisterAndSetTranslation(translationFactory => Translation = translationFactory.UpdateOrCreateTranslation(Translation));
        }

        public ServiceConfigTranslation Translation { get; private set; }
        public string ServiceUserName { get; set; }
        public string ServicePassword { get; set; }

        /// <summary>
        /// A cancelled pick keeps the current name.
        /// </summary>
        public void SelectUser()
        {
            var userName = _directoryObjectPicker.SelectUser();
            if (userName is not null)
                ServiceUserName = userName;
        }

        /// <summary>
        /// Tells the user when the account cannot log on as a service.
        /// </summary>
        public bool CheckLogon()
        {
            // The name and password are checked as they stand; both are null until set.
            if (_serviceLogonCheckHelper.CanLogon(ServiceUserName, ServicePassword))
                return true;

            _interactionRequest.Show(new MessageInteraction(Translation.LogonFailedMessage, Translation.LogonFailedTitle));
            return false;
        }
    }
}
