/*
 * Tests the service account page model by letting the test class act as the account picker, the
 * message display and the logon check. It records each shown interaction and accepts a logon for
 * one fixed account and password only.
 */
using System.Collections.Generic;
using taldario.PDFCreator.Setup.GUI.DesignTime;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.Obsidian.Trigger;
using Xunit;

namespace taldario.PDFCreator.Setup.Tests
{
    /// <summary>
    /// The test is the account picker, the interaction request and the logon check that the page gets.
    /// </summary>
    public class ServiceConfigViewModelTests : IDirectoryObjectPicker, IInteractionRequest, IServiceLogonCheckHelper
    {
        private readonly List<object> _shown = new List<object>();
        /// <summary>
        /// What the picker returns next; null stands for a cancelled pick.
        /// </summary>
        private string _pickedUser;

        public string SelectUser() => _pickedUser;

        /// <summary>
        /// Explicit implementation that keeps each shown interaction, in order, for the assertions.
        /// </summary>
        void IInteractionRequest.Show<T>(T interaction) => _shown.Add(interaction);

        /// <summary>
        /// Only DOMAIN\service with the password secret logs on.
        /// </summary>
        public bool CanLogon(string fullName, string password) => fullName == @"DOMAIN\service" && password == "secret";

        /// <summary>
        /// The default-language updater leaves every text at its English default, so the expected
        /// message is the one in a new ServiceConfigTranslation.
        /// </summary>
        private ServiceConfigViewModel CreateViewModel() => new DesignTimeServiceConfigViewModel(new DefaultLanguageTranslationUpdater(), this, this, this);

        [Fact]
        public void CheckLogon_ShowsTheTranslatedMessageOnlyWhenTheLogonFails()
        {
            var viewModel = CreateViewModel();
            viewModel.ServiceUserName = @"DOMAIN\service";
            viewModel.ServicePassword = "wrong";

            Assert.False(viewModel.CheckLogon());
            // The wrong password yields exactly one MessageInteraction, carrying the failure text.
            Assert.Equal(new ServiceConfigTranslation().LogonFailedMessage, Assert.IsType<MessageInteraction>(Assert.Single(_shown)).Text);

            viewModel.ServicePassword = "secret";
            Assert.True(viewModel.CheckLogon());
            // The successful check shows nothing, so the list still holds one entry.
            Assert.Single(_shown);
        }

        [Fact]
        public void SelectUser_TakesThePickedAccountAndKeepsItWhenCancelled()
        {
            var viewModel = CreateViewModel();

            _pickedUser = @"DOMAIN\service";
            viewModel.SelectUser();
            _pickedUser = null;
            // A null pick must leave the earlier account in place.
            viewModel.SelectUser();

            Assert.Equal(@"DOMAIN\service", viewModel.ServiceUserName);
        }
    }
}
