/*
 * Tests SigWeb's HTTPS certificate handling by writing updater configurations into a temporary
 * work folder, running SigWebCertUpdater.Update and checking the interval it returns, the port
 * binding, the REST route's answer and the new event log text. Field initializers and the
 * constructor take snapshots of the machine store, the key pair folder, the log folder and the
 * configuration file before a test runs. Cleanup compares the current state with those snapshots,
 * so it must run after the test and never before construction. Offer and Configure both write
 * files that Update reads, and they can be called in either order.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using SigWebCertUpdater;
using SslCertBinding.Net;
using Xunit;

namespace SigWeb.Tests
{
    /// <summary>
    /// The certificate bound to port 47290, the days the REST route gives for it, and the updater
    /// that replaces it. Each test removes the certificates, keys and binding files it made and
    /// restores the shipped configuration file.
    /// </summary>
    [Collection("host")]
    public class CertificateTests : IDisposable
    {
        private const string Password = "pfx-secret";
        private static readonly string Work = Path.Combine(Path.GetTempPath(), "sigweb-tests-certs");
        private static readonly string ListenerFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "httplistener");
        private static readonly string KeyFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ".mono", "keypairs");
        private static readonly IPEndPoint SigWebEndPoint = new IPEndPoint(IPAddress.Any, 47290);

        /// <summary>
        /// Read when each test instance is built, so the configuration file must exist by then.
        /// </summary>
        private readonly string shippedConfig = File.ReadAllText(FileManager.ConfigFileFullPath);
        private readonly string[] storeBefore = StoreThumbprints();
        private readonly string[] keysBefore = Files(KeyFolder);
        private readonly string[] logBefore;

        public CertificateTests()
        {
            logBefore = Files(EventLogs.Dir);
            Directory.CreateDirectory(Work);
        }

        public void Dispose()
        {
            Cleanup();
            Directory.Delete(Work, true);
        }

        private void Cleanup()
        {
            using (X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine))
            {
                store.Open(OpenFlags.ReadWrite);
                // The list is built in full before the first Remove, so nothing is removed from
                // the store while the query is still enumerating it. Only certificates whose
                // thumbprints were absent at construction are removed.
                foreach (X509Certificate2 added in store.Certificates.Cast<X509Certificate2>().Where(c => !storeBefore.Contains(c.Thumbprint)).ToList())
                    store.Remove(added);
            }
            // Key pair files are removed only if they are new. Any listener file whose name is the
            // port number is removed, whether or not it existed before the test.
            foreach (string file in Files(KeyFolder).Except(keysBefore).Concat(Files(ListenerFolder).Where(f => Path.GetFileNameWithoutExtension(f) == "47290")))
                File.Delete(file);
            // This also recreates the file after the test that deletes it.
            File.WriteAllText(FileManager.ConfigFileFullPath, shippedConfig);
        }

        [Fact]
        public void BoundCertificateIsPresentedOverHttpsAndItsDaysAnswered()
        {
            // Checked before InstallAndBind runs.
            Assert.Equal("-900", Rest.Get("DaysUntilCertificateExpires"));

            X509Certificate2 certificate = InstallAndBind(100);
            try
            {
                // The host is restarted so that it loads the new binding before the handshake.
                SigWebHost.Stop();
                SigWebHost.Start();
                Assert.Equal(certificate.Thumbprint, PresentedThumbprint());
                Assert.Equal(DaysLeft(certificate).ToString(), Rest.Get("DaysUntilCertificateExpires"));
            }
            finally
            {
                // So the host no longer presents the certificate once it is removed
                Cleanup();
                SigWebHost.Stop();
                SigWebHost.Start();
            }
        }

        [Fact]
        public void UpdateWithNoCertificateInstallsAndBindsTheOffered()
        {
            X509Certificate2 offered = Offer(200);
            Configure(Url("pfxConfigurations.xml"));

            // The new log text is the failure message, so a failed assertion shows what Update
            // wrote.
            Assert.True(SigWebCertUpdater.Update() == Constants.WEEK_IN_MS, NewLog());
            // The binding now names the offered certificate even though none was bound beforehand.
            Assert.Equal(offered.Thumbprint, new CertificateBindingConfiguration().Query(SigWebEndPoint)[0].Thumbprint);
            Assert.Equal(DaysLeft(offered).ToString(), Rest.Get("DaysUntilCertificateExpires"));
            Assert.Contains(Messages.CertificateExpired, NewLog());
            Assert.Contains(Messages.SuccessfulInstallAndDownload, NewLog());
        }

        [Fact]
        public void UpdateWithCertificateValidBeyondTheWarningFetchesNothing()
        {
            InstallAndBind(100);
            // The URL names a file that does not exist. With 100 days left and a 30-day warning,
            // Update must not read it, so no configuration error may appear in the log.
            Configure(Url("missing.xml"), 30);

            Assert.Equal(Constants.WEEK_IN_MS, SigWebCertUpdater.Update());
            Assert.DoesNotContain(Messages.PfxConfigFileError, NewLog());
        }

        [Fact]
        public void UpdateWithExpiringCertificatePromptsAndWithoutYesInstallsNothing()
        {
            X509Certificate2 current = InstallAndBind(10);
            X509Certificate2 offered = Offer(200);
            Configure(Url("pfxConfigurations.xml"), 30);

            Assert.Equal(Constants.DAY_IN_MS, SigWebCertUpdater.Update());
            int days = DaysLeft(current);
            // The expected prompt is the expiry date and day count, as DaysLeft counts them,
            // followed by the download text.
            string prompt = string.Format(Messages.MultipleDaysRemainingMessage, DateTime.Now.Date.AddDays(days).ToShortDateString(), days) + Messages.AttemptDownloadMessage;
            // The logged prompt must be followed by this suffix because nothing answers Yes.
            Assert.Contains(prompt + " (IDERR)", NewLog());
            Assert.DoesNotContain(offered.Thumbprint, StoreThumbprints());
            Assert.Equal(current.Thumbprint, new CertificateBindingConfiguration().Query(SigWebEndPoint)[0].Thumbprint);
        }

        [Fact]
        public void UpdateWithNoNewerOfferSaysNoUpdateAvailable()
        {
            InstallAndBind(10);
            // The offer, at 5 days, expires sooner than the current 10-day certificate, so it is
            // not newer.
            Offer(5);
            Configure(Url("pfxConfigurations.xml"), 30);

            Assert.Equal(Constants.DAY_IN_MS, SigWebCertUpdater.Update());
            Assert.Contains(Messages.NoUpdateAvailable, NewLog());
        }

        [Theory]
        [InlineData("no config file")]
        [InlineData("bad XML")]
        [InlineData("bad URL scheme")]
        [InlineData("unreadable data file")]
        public void UpdateErrorShowsItsMessageAndRetriesInHalfAnHour(string error)
        {
            Offer(200);
            Configure(Url("pfxConfigurations.xml"));
            // This is the default, used for the unreadable data file case, where only pfxData.xml
            // is spoiled.
            string message = Messages.PfxConfigDataFileError;
            if (error == "no config file")
            {
                File.Delete(FileManager.ConfigFileFullPath);
                message = Messages.IoExceptionReadingConfigFile;
            }
            else if (error == "bad XML")
            {
                // The XML is left unclosed so the configuration cannot be parsed.
                File.WriteAllText(FileManager.ConfigFileFullPath, "<SigWebCertChecker><pfxConfigURL>");
                message = Messages.ConfigFileXMLError;
            }
            else if (error == "bad URL scheme")
            {
                Configure("ftp://localhost/pfxConfigurations.xml");
                message = Messages.InvalidPFXConfigURIFormat;
            }
            else
            {
                // This replaces the data file that Offer wrote, while the configuration still
                // points at it.
                File.WriteAllText(Path.Combine(Work, "pfxData.xml"), "not XML");
            }

            Assert.Equal(Constants.HALF_HR_IN_MS, SigWebCertUpdater.Update());
            Assert.Contains(message, NewLog());
        }

        // Makes, with openssl, a certificate valid for the given days in a password-protected
        // PKCS#12 that Mono can read, and returns its path. A key whose private exponent starts
        // with a zero byte is made again: Mono's store then gives the certificate back without
        // its key (its TLS layer rejects the padded encoding Mono makes of it); so is one with a
        // leading zero byte in another private part, which Mono's store may drop the same way.
        private static string MakePfx(string name, int days)
        {
            string basePath = Path.Combine(Work, name);
            RSAParameters key;
            do
            {
                // The key is written without a passphrase, so the pkcs12 step can read it
                // directly. Each pass overwrites the same files.
                OpenSsl("req -x509 -newkey rsa:2048 -nodes -keyout " + basePath + ".key -out " + basePath + ".pem -days " + days + " -subj /CN=" + name + ".sigweb-tests.example");
                OpenSsl("pkcs12 -export -legacy -in " + basePath + ".pem -inkey " + basePath + ".key -out " + basePath + ".pfx -passout pass:" + Password);
                // ExportParameters(true) needs the private key to be exportable, which Load
                // provides.
                key = ((RSA)Load(basePath + ".pfx").PrivateKey).ExportParameters(true);
            }
            while (new[] { key.D, key.P, key.Q, key.DP, key.DQ, key.InverseQ }.Any(part => part[0] == 0));
            return basePath + ".pfx";
        }

        private static void OpenSsl(string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo("openssl", arguments) { UseShellExecute = false, RedirectStandardError = true };
            using (Process process = Process.Start(start))
            {
                // Standard error is read to its end before waiting, so a full pipe cannot block
                // openssl.
                string errors = process.StandardError.ReadToEnd();
                process.WaitForExit();
                // A non-zero exit fails the test and shows the command together with openssl's
                // error text.
                Assert.True(process.ExitCode == 0, "openssl " + arguments + ": " + errors);
            }
        }

        private static X509Certificate2 Load(string pfxPath)
        {
            return new X509Certificate2(pfxPath, Password, X509KeyStorageFlags.Exportable);
        }

        // Puts a certificate valid for the given days in LocalMachine\My and binds it to port 47290
        private static X509Certificate2 InstallAndBind(int days)
        {
            X509Certificate2 certificate = Load(MakePfx("current", days));
            SigWebCertUpdater.AddToStore(certificate);
            // The binding ties the thumbprint in the My store to every address on port 47290.
            new CertificateBindingConfiguration().Bind(new CertificateBinding(certificate.Thumbprint, StoreName.My, SigWebEndPoint));
            return certificate;
        }

        // Offers a certificate valid for the given days: pfxConfigurations.xml naming the
        // password file and the base64 PKCS#12, all in the work folder.
        private static X509Certificate2 Offer(int days)
        {
            string pfx = MakePfx("offered", days);
            File.WriteAllText(Path.Combine(Work, "offered.b64"), Convert.ToBase64String(File.ReadAllBytes(pfx)));
            byte[] iv = { 7, 42, 99 };
            // Each password byte is XORed with the iv byte at its index modulo 3, so byte 4 uses
            // iv[1], and each result is written as a decimal number in its own element.
            string secret = string.Concat(Encoding.UTF8.GetBytes(Password).Select((b, i) => "<byteB64>" + (b ^ iv[i % iv.Length]) + "</byteB64>"));
            File.WriteAllText(Path.Combine(Work, "pfxData.xml"), "<pfxEncryptedData><password>" + secret + "</password></pfxEncryptedData>");
            // The configuration names the URLs of the base64 PKCS#12 and the password file, and
            // carries the iv in base64.
            File.WriteAllText(Path.Combine(Work, "pfxConfigurations.xml"), "<pfxConfigurations><pfxURL>" + Url("offered.b64") + "</pfxURL><pfxDataURL>" + Url("pfxData.xml")
                + "</pfxDataURL><iv>" + Convert.ToBase64String(iv) + "</iv></pfxConfigurations>");
            return Load(pfx);
        }

        /// <summary>
        /// Each call replaces the whole configuration file, so a later call discards an earlier
        /// one.
        /// </summary>
        private static void Configure(string pfxConfigURL, int warningDays = 30)
        {
            File.WriteAllText(FileManager.ConfigFileFullPath, "<SigWebCertChecker><pfxConfigURL>" + pfxConfigURL + "</pfxConfigURL><daysBeforeExpirationNotification>"
                + warningDays + "</daysBeforeExpirationNotification></SigWebCertChecker>");
        }

        private static string Url(string file)
        {
            return new Uri(Path.Combine(Work, file)).AbsoluteUri;
        }

        // Counted as SigRESTHost counts them
        private static int DaysLeft(X509Certificate2 certificate)
        {
            // Only the date parts are compared, so the time of day is ignored. If NotAfter falls
            // at 00:30 ten days ahead and it is now 23:00, the result is 10.
            return (int)(certificate.NotAfter.Date - DateTime.Now.Date).TotalDays;
        }

        private static string PresentedThumbprint()
        {
            // Read in the callback: Mono empties the certificate when the stream closes
            string thumbprint = null;
            using (TcpClient client = new TcpClient("localhost", 47290))
            using (SslStream ssl = new SslStream(client.GetStream(), false, (sender, certificate, chain, errors) => { thumbprint = new X509Certificate2(certificate).Thumbprint; return true; }))
            {
                // The handshake runs the callback. The stream and client are closed when the using
                // block ends.
                ssl.AuthenticateAsClient("localhost");
            }
            return thumbprint;
        }

        private static string[] StoreThumbprints()
        {
            using (X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine))
            {
                store.Open(OpenFlags.ReadOnly);
                return store.Certificates.Cast<X509Certificate2>().Select(c => c.Thumbprint).ToArray();
            }
        }

        private static string[] Files(string folder)
        {
            // A missing folder gives an empty array, so the snapshots and comparisons work before
            // Mono creates the folder.
            return Directory.Exists(folder) ? Directory.GetFiles(folder, "*", SearchOption.AllDirectories) : new string[0];
        }

        // The event log entries written since the test started
        private string NewLog()
        {
            // Every file added to the log folder since construction is read and joined with
            // newlines. With no new files the result is an empty string.
            return string.Join("\n", Files(EventLogs.Dir).Except(logBefore).Select(File.ReadAllText));
        }
    }
}
