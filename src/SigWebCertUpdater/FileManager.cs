using System;
using System.IO;
using System.Xml.Linq;
using SigWeb;

namespace SigWebCertUpdater
{
    /// <summary>
    /// Finds and reads the SigWebCertChecker XML Configuration file, which sits beside SigWeb.exe.
    /// </summary>
    internal static class FileManager
    {
        //Full path of the SigWebCertChecker XML Configuration file. CodeBase, not Location, is
        //where SigWeb.exe was loaded from when a test runner runs a shadow copy of it.
        private static readonly string configFileFullPath = Path.Combine(Path.GetDirectoryName(new Uri(typeof(FileManager).Assembly.CodeBase).LocalPath), "SigWebCertChecker.xml");

        public static string ConfigFileFullPath { get => configFileFullPath; }

        /// <summary>
        /// Reads pfxConfigURL and daysBeforeExpirationNotification. A missing day setting, or one
        /// outside MIN_ to MAX_DAY_BEFORE_EXPIRATION_NOTIFICATION, gives the MAX. File and XML
        /// errors go to the caller, which tells the user which kind it was.
        /// </summary>
        public static void ReadConfigFile(out string pfxConfigURL, out int daysBeforeExpirationNotification)
        {
            XElement root = XDocument.Load(ConfigFileFullPath).Root;
            pfxConfigURL = (string)root.Element("pfxConfigURL");

            int? days = (int?)root.Element("daysBeforeExpirationNotification");
            if (days == null || days < Constants.MIN_DAY_BEFORE_EXPIRATION_NOTIFICATION || days > Constants.MAX_DAY_BEFORE_EXPIRATION_NOTIFICATION)
                days = Constants.MAX_DAY_BEFORE_EXPIRATION_NOTIFICATION;
            daysBeforeExpirationNotification = days.Value;
        }
    }
}
