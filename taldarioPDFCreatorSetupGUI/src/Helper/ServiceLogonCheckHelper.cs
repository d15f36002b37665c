using System;
using System.Runtime.InteropServices;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    /// <summary>
    /// This class provides a method to validate the user and the user password of the specific Windows account.
    /// </summary>
    public class ServiceLogonCheckHelper : IServiceLogonCheckHelper
    {
        /// <summary>
        /// Validates the User and the password
        /// </summary>
        /// <param name="fullName">Username</param>
        /// <param name="password">Password</param>
        /// <returns>True if the User and the Password match to an existing account</returns>
        public bool CanLogon(string fullName, string password)
        {
            IntPtr tokenHandle = IntPtr.Zero;
            String userName;
            String domainName;
            if (fullName.Contains("\\"))
            {
                userName = fullName.Split('\\')[1];
                domainName = fullName.Split('\\')[0];
            }
            else
            {
                userName = fullName;
                domainName = "";
            }
            // A service logon type is used so that the check needs the same logon right a service
            // account needs.
            const int LOGON32_LOGON_SERVICE = 5;
            const int LOGON32_PROVIDER_DEFAULT = 0;
            // Returns the Win32 result. SetLastError is set, so the reason for a false result is
            // available through Marshal.GetLastWin32Error. The token of a successful logon is closed.
            var canLogon = LogonUser(userName, domainName, password, LOGON32_LOGON_SERVICE, LOGON32_PROVIDER_DEFAULT, ref tokenHandle);
            if (canLogon)
                CloseHandle(tokenHandle);
            return canLogon;
        }

        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(IntPtr hObject);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool LogonUser(string pszUsername, string pszDomain, string pszPassword, int dwLogonType, int dwLogonProvider, ref IntPtr phToken);
    }
}
