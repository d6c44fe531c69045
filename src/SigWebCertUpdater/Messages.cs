using System;
using SigWeb;

namespace SigWebCertUpdater
{
    /// <summary>
    /// Holds every title, prompt and error text the updater shows, plus the button and icon
    /// settings for the download prompt. All members are static and have public setters, so any
    /// caller can replace a text for the whole process. Only Reset restores anything, and it
    /// restores just the button and icon settings.
    /// </summary>
    public static class Messages
    {
        //Title is the Title of the Sign Window
        private static string title = "Evrinex SigWeb Certificate Updater";

        //Download Message Box Buttons
        private static MB_BUTTON dwnldMsgBxBtns = MB_BUTTON.MB_YESNO;

        //Download Message Box Icon
        private static MB_ICON dwnldMsgBxIcn = MB_ICON.MB_ICONASTERISK;

        //No Update is Available Message
        private static string noUpdateAvailable = @"No update available for the SigWeb Certificate. Please try again later.";

        //No Internet is avaible for attempting a download
        private static string noInternetMessage = @"Internet connection unavailable for downloading the new SigWeb certificate.";

        /// <summary>
        /// Shown when a download or install attempt fails. It points the user to a manual update
        /// instead of retrying.
        /// </summary>
        private static string unableToDownloadAndInstallCert = @"Unable to download and install the new SigWeb Certificate. Please go to the Evrinex website to download and update SigWeb.";

        //Attempt to Download Certificate and Install if user opts to do so
        private static string attemptDownloadMessage = @" A new replacement certificate is available. Do you wish to download and install the new SigWeb certificate now?";

        //If the days remaining before expiration is 0
        private static string zeroDaysRemainingMessage = @"SigWeb's Certificate expires today.";

        //placed in a String.Format for setting the 0$ and 1$ fields
        //This PAIRS WITH multipleDaysRemainingMessage. If one of these values is changed, change both and keep in same order
        //If the days remaining before expiration is 1
        private static string oneDayRemainingMessage = @"SigWeb's Certificate expires on {0}. There is {1} day until expiration.";

        //placed in a String.Format for setting the 0$ and 1$ fields
        //This PAIRS WITH oneDayRemainingMessage. If one of these values is changed, change both and keep in same order
        //If the days remaining before expiration is more than 1
        private static string multipleDaysRemainingMessage = @"SigWeb's Certificate expires on {0}. There are {1} days until expiration.";

        //The certificate has expired, attempt to download and install
        private static string certificateExpired = @"SigWeb's Certificate has expired. To continue, a new SigWeb Certificate must be downloaded. Automatic download will be attempted.";

        /// <summary>
        /// Used instead of CertificateExpired when no replacement is offered. It tells the user to
        /// update by hand rather than saying an automatic download will be tried.
        /// </summary>
        private static string certificateExpiredWithoutUpdateAvailable = @"SigWeb's Certificate has expired. To continue, a new SigWeb Certificate must be downloaded. Please go to the Evrinex website to update SigWeb.";

        /// <summary>
        /// The three config-file errors are separate because each covers a different failure. This
        /// one covers missing privileges, IoExceptionReadingConfigFile covers an unreadable or
        /// absent file, and UnauthorizedAccessToConfigFile covers access denial.
        /// </summary>
        private static string requireHigherPermissionsForConfigFile = @"SigWeb requires higher permissions to access the SigWebCertChecker XML Configuration file.";

        /// <summary>
        /// FileManager.ConfigFileFullPath is joined in once, when the static field is first
        /// initialised. If the path changes later, this text still shows the old path unless a new
        /// string is assigned through the setter.
        /// </summary>
        private static string ioExceptionReadingConfigFile = @"Unable to read or find the SigWebCertChecker XML Configuration file. Please confirm that " + FileManager.ConfigFileFullPath + " exists.";

        private static string unauthorizedAccessToConfigFile = @"Unable to access the SigWebCertChecker XML Configuration file due to permission issues.";

        /// <summary>
        /// The path appears twice and is fixed at type initialisation, the same as in
        /// ioExceptionReadingConfigFile.
        /// </summary>
        private static string configFileXMLError = @"Could Not Load Configurations located at " + FileManager.ConfigFileFullPath + ". Please confirm that there are no syntax errors in the SigWebCertChecker XML Configuration file: " + FileManager.ConfigFileFullPath;

        /// <summary>
        /// This covers the XML that describes where the PFX comes from. PfxConfigDataFileError
        /// covers the separate data file that PFXConfigurations.pfxDataURL points to.
        /// </summary>
        private static string pfxConfigFileError = @"Unable to read PFX XML Configuration file for the Certificate.";

        private static string pfxConfigDataFileError = @"Unable to read PFX data configuration file for the Certificate.";

        /// <summary>
        /// Keep this list of schemes in step with whatever check produces this error, or the
        /// message will tell users to use a prefix that the check rejects.
        /// </summary>
        private static string invalidPFXConfigURIFormat = @"The pfxConfigURL value must start with 'http://', 'https://', or 'file:///' within the SigWebCertChecker XML Configuration file.";

        private static string successfulInstallAndDownload = @"Successfully Downloaded and Installed the SigWeb Certificate.";

        /// <summary>
        /// Each setter swaps the shared value for all later callers. The texts are not copied per
        /// call.
        /// </summary>
        public static string Title { get => title; set => title = value; }
        public static MB_BUTTON DwnldMsgBxBtns { get => dwnldMsgBxBtns; set => dwnldMsgBxBtns = value; }
        public static MB_ICON DwnldMsgBxIcn { get => dwnldMsgBxIcn; set => dwnldMsgBxIcn = value; }
        public static string NoUpdateAvailable { get => noUpdateAvailable; set => noUpdateAvailable = value; }
        public static string NoInternetMessage { get => noInternetMessage; set => noInternetMessage = value; }
        public static string AttemptDownloadMessage { get => attemptDownloadMessage; set => attemptDownloadMessage = value; }
        public static string ZeroDaysRemainingMessage { get => zeroDaysRemainingMessage; set => zeroDaysRemainingMessage = value; }
        /// <summary>
        /// The text is passed through String.Format with the expiry date as {0} and the day count
        /// as {1}. Replacing it with text that uses {2} or higher will throw a FormatException when
        /// it is formatted.
        /// </summary>
        public static string OneDayRemainingMessage { get => oneDayRemainingMessage; set => oneDayRemainingMessage = value; }
        /// <summary>
        /// Uses the same {0}=date and {1}=days layout as OneDayRemainingMessage. For example,
        /// formatting with a date and 5 gives "...expires on &lt;date&gt;. There are 5 days until
        /// expiration."
        /// </summary>
        public static string MultipleDaysRemainingMessage { get => multipleDaysRemainingMessage; set => multipleDaysRemainingMessage = value; }
        public static string CertificateExpired { get => certificateExpired; set => certificateExpired = value; }
        public static string RequireHigherPermissionsForConfigFile { get => requireHigherPermissionsForConfigFile; set => requireHigherPermissionsForConfigFile = value; }
        public static string IoExceptionReadingConfigFile { get => ioExceptionReadingConfigFile; set => ioExceptionReadingConfigFile = value; }
        public static string UnauthorizedAccessToConfigFile { get => unauthorizedAccessToConfigFile; set => unauthorizedAccessToConfigFile = value; }
        public static string PfxConfigFileError { get => pfxConfigFileError; set => pfxConfigFileError = value; }
        public static string PfxConfigDataFileError { get => pfxConfigDataFileError; set => pfxConfigDataFileError = value; }
        public static string InvalidPFXConfigURIFormat { get => invalidPFXConfigURIFormat; set => invalidPFXConfigURIFormat = value; }
        public static string ConfigFileXMLError { get => configFileXMLError; set => configFileXMLError = value; }
        public static string SuccessfulInstallAndDownload { get => successfulInstallAndDownload; set => successfulInstallAndDownload = value; }
        public static string CertificateExpiredWithoutUpdateAvailable { get => certificateExpiredWithoutUpdateAvailable; set => certificateExpiredWithoutUpdateAvailable = value; }
        public static string UnableToDownloadAndInstallCert { get => unableToDownloadAndInstallCert; set => unableToDownloadAndInstallCert = value; }

        /// <summary>
        /// Resets Shared Messages
        /// </summary>
        internal static void Reset()
        {
            // These are the same values as the field initialisers, so a prompt that was changed
            // for one dialog goes back to Yes/No with the information icon. Changed message
            // strings are not restored here.
            DwnldMsgBxBtns = MB_BUTTON.MB_YESNO;
            DwnldMsgBxIcn = MB_ICON.MB_ICONASTERISK;
        }

    }
}
