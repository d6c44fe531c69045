namespace SigWeb
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Web;

    /// <summary>
    /// Hosts SigRESTHost for the SigREST service: one WebServiceHost for http and one for https,
    /// since a host with both endpoints listens only on the first. The https host presents the
    /// certificate bound to port 47290.
    /// </summary>
    public static class SigWebHost
    {
        private static WebServiceHost HttpHost;
        private static WebServiceHost HttpsHost;

        public static void Start()
        {
            HttpHost = new WebServiceHost(typeof(SigRESTHost.SigRESTHost), new Uri("http://localhost:47289/SigWeb/"));
            HttpHost.Open();

            HttpsHost = new WebServiceHost(typeof(SigRESTHost.SigRESTHost));
            HttpsHost.AddServiceEndpoint(typeof(SigRESTHost.ISigWeb), new WebHttpBinding(WebHttpSecurityMode.Transport), "https://localhost:47290/SigWeb/");
            HttpsHost.Open();
        }

        public static void Stop()
        {
            if (HttpHost != null)
            {
                HttpHost.Close();
                HttpHost = null;
            }
            if (HttpsHost != null)
            {
                HttpsHost.Close();
                HttpsHost = null;
            }
        }
    }
}
