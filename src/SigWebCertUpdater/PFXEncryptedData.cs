using System;
using System.Xml.Serialization;

namespace SigWebCertUpdater
{
    //Denote this class as an XmlSerializable Object
    [Serializable()]
    //Define the name of the object container
    [XmlRoot("pfxEncryptedData")]
    public class PFXEncryptedData
    {
        /// <summary>
        /// The base64 decoded encrypted string value. This string is encrypted and needs to be decrypted.
        /// </summary>
        [XmlArray("password")]
        [XmlArrayItem("byteB64")]
        public byte[] password { get; set; }
    }
}
