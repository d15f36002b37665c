using System;

namespace taldario.PDFCreator.Setup.Shared
{
    public static class ProjectConstants
    {
        /// <summary>
        /// Shared by every edition, so AppSearch finds any installed edition through it.
        /// </summary>
        public static readonly Guid UpgradeCode = new Guid("5E0D4D5C-7A2B-4C1E-9F3A-6B8D2E1F0A47");

        /// <summary>
        /// Under HKEY_LOCAL_MACHINE.
        /// </summary>
        public const string RegistrySettingsPath = @"SOFTWARE\taldario\PDFCreator";

        /// <summary>
        /// The same key in the form that Registry.GetValue and Registry.SetValue take.
        /// </summary>
        public const string RegkeyHklmPDFCreator = @"HKEY_LOCAL_MACHINE\" + RegistrySettingsPath;

        /// <summary>
        /// The port of every printer of the product.
        /// </summary>
        public const string PrinterPort = "PDFCreator:";
    }
}
