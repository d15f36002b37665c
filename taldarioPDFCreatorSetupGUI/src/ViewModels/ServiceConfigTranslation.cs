/*
 * Holds the default English labels and messages of the service account settings. A failed logon
 * check shows LogonFailedMessage, which the tests compare against a new instance.
 */
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class ServiceConfigTranslation : ITranslatable
    {
        public string UserNameLabel { get; private set; } = "Service account:";
        public string PasswordLabel { get; private set; } = "Password:";
        public string SelectUserButton { get; private set; } = "Select user...";
        public string LogonFailedTitle { get; private set; } = "Service account";
        public string LogonFailedMessage { get; private set; } = "The account cannot log on as a service. Please check the user name and the password.";
    }
}
