using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace SslCertBinding.Net
{
    /// <summary>
    /// A small replacement for the SslCertBinding.Net package, which NuGet doesn't serve. On
    /// Windows a binding tells the system's HTTP listener which certificate to present on a port;
    /// here the listener is Mono's HttpListener, which presents on port P the certificate in
    /// P.cer (DER) with the private key in P.pvk, both read from its own folder when a listener
    /// opens. Only the members SigREST and the certificate updater use are here.
    /// </summary>
    public interface ICertificateBindingConfiguration
    {
        CertificateBinding[] Query(IPEndPoint ipPort);
        void Bind(CertificateBinding binding);
    }

    /// <summary>
    /// A certificate, named by its thumbprint and the LocalMachine store holding it, bound to an
    /// endpoint. Only the port of the endpoint counts under Mono.
    /// </summary>
    public class CertificateBinding
    {
        public CertificateBinding(string certificateThumbprint, StoreName certificateStoreName, IPEndPoint ipPort)
        {
            Thumbprint = certificateThumbprint;
            StoreName = certificateStoreName;
            IpPort = ipPort;
        }

        public string Thumbprint { get; private set; }
        public StoreName StoreName { get; private set; }
        public IPEndPoint IpPort { get; private set; }
    }

    public class CertificateBindingConfiguration : ICertificateBindingConfiguration
    {
        //The folder Mono's HttpListener reads a port's certificate and key from
        private static string Folder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "httplistener"); }
        }

        /// <summary>
        /// Returns the binding of the endpoint's port, or an empty array when no certificate is
        /// bound to it. The files do not name a store; bindings here are made from My.
        /// </summary>
        public CertificateBinding[] Query(IPEndPoint ipPort)
        {
            string cerPath = Path.Combine(Folder, ipPort.Port + ".cer");
            if (!File.Exists(cerPath))
                return new CertificateBinding[0];

            X509Certificate2 certificate = new X509Certificate2(File.ReadAllBytes(cerPath));
            return new[] { new CertificateBinding(certificate.Thumbprint, StoreName.My, ipPort) };
        }

        /// <summary>
        /// Writes the certificate found by thumbprint in LocalMachine\StoreName, and its private
        /// key, for the endpoint's port. A listener already open keeps the certificate it had;
        /// the next one opened on that port presents this one.
        /// </summary>
        public void Bind(CertificateBinding binding)
        {
            X509Certificate2 certificate;
            using (X509Store store = new X509Store(binding.StoreName, StoreLocation.LocalMachine))
            {
                store.Open(OpenFlags.ReadOnly);
                X509Certificate2Collection found = store.Certificates.Find(X509FindType.FindByThumbprint, binding.Thumbprint, false);
                if (found.Count == 0)
                    throw new ArgumentException("No certificate with thumbprint " + binding.Thumbprint + " in LocalMachine\\" + binding.StoreName);
                certificate = found[0];
            }

            RSACryptoServiceProvider key = certificate.PrivateKey as RSACryptoServiceProvider;
            if (key == null)
                throw new ArgumentException("The certificate " + binding.Thumbprint + " has no RSA private key");
            byte[] keyBlob = key.ExportCspBlob(true);

            // PVK header: magic, reserved, key type (1 = key exchange), not encrypted, no salt,
            // then the length of the key blob that follows.
            Directory.CreateDirectory(Folder);
            string basePath = Path.Combine(Folder, binding.IpPort.Port.ToString());
            using (BinaryWriter pvk = new BinaryWriter(File.Create(basePath + ".pvk")))
            {
                foreach (uint field in new uint[] { 0xb0b5f11e, 0, 1, 0, 0, (uint)keyBlob.Length })
                    pvk.Write(field);
                pvk.Write(keyBlob);
            }
            File.WriteAllBytes(basePath + ".cer", certificate.RawData);
        }
    }
}
