/*
 * Reads facts about the running environment: the user name, the process name, the first character
 * of the current directory, and whether a fixed web address can be reached.
 */
using System;
using System.Net;
using System.Security.Principal;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BoiteOutils
{
    /// <summary>
    /// Informations sur le system.
    /// </summary>
    public static class SystemInfos
    {
        public static string CurrentUser()
        {
            WindowsIdentity user = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(user);
            string userName = principal.Identity.Name;
            user.Dispose();
            userName = userName.Substring(userName.LastIndexOf('\\') + 1);
            return userName;
        }

		public static string CurrentApp()
		{
			return System.Diagnostics.Process.GetCurrentProcess().ProcessName ;
		}

		public static string CurrentDirectory()
		{
			// Only the first character is returned, e.g. "C" for "C:\travail", or "/" on Unix-like
			// systems.
			return System.Environment.CurrentDirectory[0].ToString();
		}

        public static bool CheckForInternetConnection()
        {
            try
            {
                using (WebClient client = new WebClient())
                using (client.OpenRead("http://www.google.com"))
                    return true;
            }
            catch
            {
                // Any failure, such as no network or a refused request, gives false.
                return false;
            }
        }

        [TestClass]
        public class Tests
        {
            [TestMethod]
            public void CurrentUser_CurrentApp_AsExpected()
            {
                Assert.AreEqual(Environment.UserName, CurrentUser());
                Assert.IsFalse(string.IsNullOrWhiteSpace(CurrentApp()));
            }
        }
    }
}
