using System.Xml.Serialization;
using System;

namespace SigWebCertUpdater
{
    //Denote this class as an XmlSerializable Object
    [Serializable()]
   //Define the name of the object container
    [XmlRoot("pfxConfigurations")]
    public class PFXConfigurations
    {

        /// <summary>
        /// The URL is the URL for what should be a Base64 Encoded PKCS12 .pfx file
        /// </summary>
        [XmlElement("pfxURL", typeof(string))]
        public string pfxURL { get; set; }

        /// <summary>
        /// The URL is the URL for what should be a Base64 Encoded PFX Data file
        /// </summary>
        [XmlElement("pfxDataURL", typeof(string))]
        public string pfxDataURL { get; set; }

        /// <summary>
        /// This is a Base64 Encoded Initilzation Vector. Which is XORed into the pfxDate Urls Encrypted data.
        /// </summary>
        [XmlElement("iv", typeof(string))]
        public string iv { get; set; }

        /// <summary>
        /// The URL is the URL for this XML Configuration file containing this PFX Configuration. This is used during user specified updates.
        /// </summary>
        [XmlElement("pfxConfigsURL", typeof(string))]
        public string pfxConfigsURL { get; set; }

        /// <summary>
        /// The Date this file was updated in UTC.
        /// </summary>
        [XmlElement("utcDateUpdated", typeof(DateTime))]
        public DateTime UTCDateUpdated { get; set; }

    }
}
