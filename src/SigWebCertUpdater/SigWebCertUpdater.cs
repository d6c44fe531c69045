using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Serialization;
using SigWebCertUpdater;
using SslCertBinding.Net;

[assembly: InternalsVisibleTo("SigWeb.Tests")]

namespace SigWeb
{
    /// <summary>
    /// Checks the certificate SigWeb presents on port 47290 and, once it is within the warning
    /// period or has expired, fetches the replacement offered at pfxConfigURL, then installs and
    /// binds it. Update returns the milliseconds until the next check.
    /// </summary>
    internal static class SigWebCertUpdater
    {
        //GetDaysUntilCertificateExpires gives these for no certificate and for a failed lookup
        private const int NO_CERTIFICATE = -900;
        private const int LOOKUP_ERROR = -999;

        //The endpoint the https host is bound to, the one SigRESTHost looks up
        private static readonly IPEndPoint SigWebEndPoint = new IPEndPoint(IPAddress.Any, 47290);

        //The offered PKCS#12 goes to LocalMachine\My with a private key that can be exported to the binding
        private const X509KeyStorageFlags PFX_FLAGS = X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.PersistKeySet | X509KeyStorageFlags.Exportable;

        /// <summary>
        /// A step that failed, carrying the message to show for it.
        /// </summary>
        private class StepFailedException : Exception
        {
            public StepFailedException(string message) : base(message) { }
        }

        /// <summary>
        /// One run of the updater. Returns WEEK_IN_MS after OK or an install, DAY_IN_MS when the
        /// certificate is left as it is without an error, and HALF_HR_IN_MS after an error.
        /// </summary>
        public static int Update()
        {
            Messages.Reset();
            try
            {
                return Run();
            }
            catch (StepFailedException ex)
            {
                ServiceMessageBox.Show(ex.Message, MB_BUTTON.MB_OK, MB_ICON.MB_ICONERROR);
                return Constants.HALF_HR_IN_MS;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(Constants.SOURCE_NAME, "SigWeb Certificate Updater Error: " + ex.Message, EventLogEntryType.Error);
                return Constants.HALF_HR_IN_MS;
            }
        }

        private static int Run()
        {
            string pfxConfigURL;
            int warningDays;
            ReadConfigFile(out pfxConfigURL, out warningDays);

            int days = new global::SigRESTHost.SigRESTHost().GetDaysUntilCertificateExpires();
            if (days == LOOKUP_ERROR)
            {
                EventLog.WriteEntry(Constants.SOURCE_NAME, "SigWeb Certificate Updater: unable to read the days until the SigWeb Certificate expires.", EventLogEntryType.Error);
                return Constants.HALF_HR_IN_MS;
            }

            // Below 0, no certificate included, is EXPIRED.
            CertificateStatus status = days < 0 ? CertificateStatus.EXPIRED : days <= warningDays ? CertificateStatus.EXPIRING : CertificateStatus.OK;
            if (status == CertificateStatus.OK)
                return Constants.WEEK_IN_MS;

            X509Certificate2 offered = FetchOfferedCertificate(pfxConfigURL);

            // The same date the days were counted from, so the comparison and the text agree.
            DateTime expires = DateTime.Now.Date.AddDays(days);
            if (days != NO_CERTIFICATE && offered.NotAfter.Date <= expires)
            {
                if (status == CertificateStatus.EXPIRING)
                    ServiceMessageBox.Show(Messages.NoUpdateAvailable, MB_BUTTON.MB_OK, MB_ICON.MB_ICONINFORMATION);
                else
                    ServiceMessageBox.Show(Messages.CertificateExpiredWithoutUpdateAvailable, MB_BUTTON.MB_OK, MB_ICON.MB_ICONWARNING);
                return Constants.DAY_IN_MS;
            }

            if (status == CertificateStatus.EXPIRING)
            {
                string daysText = days == 0 ? Messages.ZeroDaysRemainingMessage
                    : string.Format(days == 1 ? Messages.OneDayRemainingMessage : Messages.MultipleDaysRemainingMessage, expires.ToShortDateString(), days);
                if (ServiceMessageBox.Show(daysText + Messages.AttemptDownloadMessage, Messages.DwnldMsgBxBtns, Messages.DwnldMsgBxIcn) != MB_RETURN.IDYES)
                    return Constants.DAY_IN_MS;
            }
            else
            {
                ServiceMessageBox.Show(Messages.CertificateExpired, MB_BUTTON.MB_OK, MB_ICON.MB_ICONWARNING);
            }

            try
            {
                AddToStore(offered);
                new CertificateBindingConfiguration().Bind(new CertificateBinding(offered.Thumbprint, StoreName.My, SigWebEndPoint));
            }
            catch (Exception)
            {
                throw new StepFailedException(Messages.UnableToDownloadAndInstallCert);
            }
            ServiceMessageBox.Show(Messages.SuccessfulInstallAndDownload, MB_BUTTON.MB_OK, MB_ICON.MB_ICONINFORMATION);
            return Constants.WEEK_IN_MS;
        }

        private static void ReadConfigFile(out string pfxConfigURL, out int warningDays)
        {
            try
            {
                FileManager.ReadConfigFile(out pfxConfigURL, out warningDays);
            }
            catch (UnauthorizedAccessException)
            {
                throw new StepFailedException(Messages.UnauthorizedAccessToConfigFile);
            }
            catch (SecurityException)
            {
                throw new StepFailedException(Messages.RequireHigherPermissionsForConfigFile);
            }
            catch (IOException)
            {
                throw new StepFailedException(Messages.IoExceptionReadingConfigFile);
            }
            catch (Exception)
            {
                // XmlException, or a day setting that is not a number
                throw new StepFailedException(Messages.ConfigFileXMLError);
            }

            // Keep in step with the schemes named in Messages.InvalidPFXConfigURIFormat.
            if (pfxConfigURL == null || !(pfxConfigURL.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
                || pfxConfigURL.StartsWith("https://", StringComparison.OrdinalIgnoreCase) || pfxConfigURL.StartsWith("file:///", StringComparison.OrdinalIgnoreCase)))
                throw new StepFailedException(Messages.InvalidPFXConfigURIFormat);
        }

        /// <summary>
        /// Reads the PFXConfigurations at pfxConfigURL, the PFXEncryptedData it names, and opens
        /// the base64 PKCS#12 at its pfxURL with the password the data file holds.
        /// </summary>
        private static X509Certificate2 FetchOfferedCertificate(string pfxConfigURL)
        {
            PFXConfigurations configurations = Parse<PFXConfigurations>(Download(pfxConfigURL, Messages.PfxConfigFileError), Messages.PfxConfigFileError);
            PFXEncryptedData data = Parse<PFXEncryptedData>(Download(configurations.pfxDataURL, Messages.PfxConfigDataFileError), Messages.PfxConfigDataFileError);

            string password;
            try
            {
                // The password bytes XORed with the iv, repeated as often as needed
                byte[] iv = Convert.FromBase64String(configurations.iv);
                byte[] passwordBytes = new byte[data.password.Length];
                for (int i = 0; i < passwordBytes.Length; i++)
                    passwordBytes[i] = (byte)(data.password[i] ^ iv[i % iv.Length]);
                password = Encoding.UTF8.GetString(passwordBytes);
            }
            catch (Exception)
            {
                throw new StepFailedException(Messages.PfxConfigDataFileError);
            }

            string pfx = Download(configurations.pfxURL, Messages.UnableToDownloadAndInstallCert);
            try
            {
                return new X509Certificate2(Convert.FromBase64String(pfx), password, PFX_FLAGS);
            }
            catch (Exception)
            {
                throw new StepFailedException(Messages.UnableToDownloadAndInstallCert);
            }
        }

        /// <summary>
        /// Downloads the text at an http, https or file URL. Not reaching the host is
        /// NoInternetMessage; any other failure, such as a missing file, a refused or failed
        /// request, or no URL, is the given message.
        /// </summary>
        private static string Download(string url, string failureMessage)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    return client.DownloadString(url);
                }
            }
            catch (WebException ex) when (ex.Status == WebExceptionStatus.NameResolutionFailure || ex.Status == WebExceptionStatus.ProxyNameResolutionFailure
                || ex.Status == WebExceptionStatus.ConnectFailure || ex.Status == WebExceptionStatus.Timeout)
            {
                throw new StepFailedException(Messages.NoInternetMessage);
            }
            catch (Exception)
            {
                throw new StepFailedException(failureMessage);
            }
        }

        private static T Parse<T>(string xml, string failureMessage)
        {
            try
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));
            }
            catch (Exception)
            {
                throw new StepFailedException(failureMessage);
            }
        }

        /// <summary>
        /// Adds the certificate with its private key to LocalMachine\My.
        /// </summary>
        internal static void AddToStore(X509Certificate2 certificate)
        {
            using (X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine))
            {
                store.Open(OpenFlags.ReadWrite);
                store.Add(certificate);
            }

            // Mono's store keeps only the certificate. It gives the certificate back with its
            // private key when the machine key container named after Mono.Security's hash of the
            // certificate holds that key, so the key is put there. Windows keeps the key itself
            // and has no Mono.Security.
            Type monoCertificate = Type.GetType("Mono.Security.X509.X509Certificate, Mono.Security, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756");
            if (monoCertificate == null)
                return;
            byte[] hash = (byte[])monoCertificate.GetProperty("Hash").GetValue(Activator.CreateInstance(monoCertificate, certificate.RawData));
            CspParameters container = new CspParameters { KeyContainerName = BitConverter.ToString(hash).Replace("-", ""), Flags = CspProviderFlags.UseMachineKeyStore };
            using (RSACryptoServiceProvider key = new RSACryptoServiceProvider(container))
            {
                key.ImportParameters(((RSA)certificate.PrivateKey).ExportParameters(true));
                key.PersistKeyInCsp = true;
            }
        }
    }
}
