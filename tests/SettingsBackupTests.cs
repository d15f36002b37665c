/*
 * Checks that SettingsBackup brings back registry values under the current user and under the
 * default user profile after both keys are deleted. It uses test keys that it removes afterwards.
 */
using Microsoft.Win32;
using taldario.PDFCreator.Setup.GUI.Helper;
using Xunit;

namespace taldario.PDFCreator.Setup.Tests
{
    public class SettingsBackupTests
    {
        /// <summary>
        /// Under HKEY_CURRENT_USER; the value sits in a Printers subkey, so nested keys are covered
        /// too.
        /// </summary>
        private const string UserKey = @"SOFTWARE\taldario\SettingsBackupTest";
        /// <summary>
        /// Under HKEY_USERS, in the default profile's key.
        /// </summary>
        private const string DefaultUserKey = @".DEFAULT\Software\taldario\SettingsBackupTest";

        [Fact]
        public void RestoreSettings_WritesBackTheValuesOfBothKeys()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(UserKey + @"\Printers"))
                key.SetValue("Name", "PDFCreator");
            using (var key = Registry.Users.CreateSubKey(DefaultUserKey))
                key.SetValue("Language", "de");
            var settingsBackup = new SettingsBackup();

            // The keys are deleted only after StoreSettings, so whatever RestoreSettings writes
            // back can only have come from the backup.
            settingsBackup.StoreSettings();
            Registry.CurrentUser.DeleteSubKeyTree(UserKey);
            Registry.Users.DeleteSubKeyTree(DefaultUserKey);
            settingsBackup.RestoreSettings();

            try
            {
                Assert.Equal("PDFCreator", Registry.GetValue(@"HKEY_CURRENT_USER\" + UserKey + @"\Printers", "Name", null));
                Assert.Equal("de", Registry.GetValue(@"HKEY_USERS\" + DefaultUserKey, "Language", null));
            }
            finally
            {
                // Passing false means cleanup does not throw when a key was never restored.
                Registry.CurrentUser.DeleteSubKeyTree(UserKey, false);
                Registry.Users.DeleteSubKeyTree(DefaultUserKey, false);
            }
        }
    }
}
