/*
 * Holds the string keys for setup session properties in one static class, so every reader and
 * writer of a property spells it the same way; the class has no state or logic, and case matters,
 * since a key differing only in case names another property.
 */
namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public static class SessionPropertyName
    {
        public const string PdfArchitectAlreadyInstalledVersion = "PDFARCHITECT_ALREADY_INSTALLED_VERSION";
        public const string LatestPdfArchitectInstalled = "LATEST_PDFARCHITECT_INSTALLED";
        /// <summary>
        /// Unlike most keys here, this name has lowercase letters; Windows Installer treats such
        /// properties as private, so they cannot be set from the command line.
        /// </summary>
        public const string TrialExpireDate = "TrialExpireDate";
        public const string InstallDir = "INSTALLDIR";
        public const string CustomIniFile = "INIFILE";
        public const string PrinterNameList = "PRINTERNAMELIST";
        public const string ProxyName = "PROXYNAME";
        public const string ProxyUserName = "PROXYUSERNAME";
        public const string ProxyPassword = "PROXYPASSWORD";
        public const string ServiceUsername = "SERVICEUSERNAME";
        public const string ServicePassword = "SERVICEPASSWORD";
        public const string DisableLicensingService = "DISABLE_LICENSING_SERVICE";
        public const string WixSharpRuntimeData = "WIXSHARP_RUNTIME_DATA";
        public const string UpdateCode = "UPDATECODE";
        public const string LicenseKey = "LICENSEKEY";
        public const string NoInstallCheck = "NOINSTALLCHECK";
        public const string PdfCreatorProductId = "PDFCREATORPRODUCTID";
        public const string PdfCreatorProductVersion = "PDFCREATORPRODUCTVERSION";
        public const string LanguageIso2Code = "LANGUAGEISO2LETTERCODE";
        /// <summary>
        /// ADDLOCAL is the standard Windows Installer property listing, comma-separated, the
        /// features to install locally.
        /// </summary>
        public const string AddLocal = "ADDLOCAL";
        public const string Campaign = "CAMPAIGN";
        /// <summary>
        /// Matches the standard Windows Installer ProductName property.
        /// </summary>
        public const string ProductName = "ProductName";
        public const string UpdatePrinter = "UPDATEPRINTER";
        public const string RegLicense = "REG_LICENSE";
        public const string RegLsa = "REG_LSA";
        public const string DontRevokeLicense = "DONTREVOKELICENSE";
    }
}
