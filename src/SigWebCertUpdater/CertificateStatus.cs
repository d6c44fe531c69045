/*
 * Three certificate states, each tagged with a Description attribute whose text equals its member
 * name.
 */
using SigWeb;

namespace SigWebCertUpdater
{
    //0=OK, 1=EXPIRING, 2=EXPIRED
    internal enum CertificateStatus
    {
        [System.ComponentModel.Description("OK")]
        OK,
        [System.ComponentModel.Description("EXPIRING")]
        EXPIRING,
        [System.ComponentModel.Description("EXPIRED")]
        EXPIRED
    }
}
