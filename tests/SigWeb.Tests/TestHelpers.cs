/*
 * Shared plumbing for the tests: a collection fixture that starts the REST host once and stops it
 * at the end, a client for the host's fixed localhost address, and a redirect of Mono's event log
 * into a temp folder that can be read back. Parallel test execution is turned off for the whole
 * assembly, because every test talks to the same port and the same service state.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SigWeb.Tests
{
    /// <summary>Opens the REST host once for the "host" collection, as SigREST.OnStart does.</summary>
    public class HostFixture : IDisposable
    {
        public HostFixture()
        {
            SigWebHost.Start();
        }

        public void Dispose()
        {
            SigWebHost.Stop();
        }
    }

    [CollectionDefinition("host")]
    public class HostCollection : ICollectionFixture<HostFixture>
    {
    }

    /// <summary>Calls the service's routes over http; POST bodies go as text/plain.</summary>
    public static class Rest
    {
        /// <summary>
        /// Same port and path that the served SigWeb.js is expected to contain.
        /// </summary>
        public const string Base = "http://localhost:47289/SigWeb/";
        private static readonly HttpClient Client = new HttpClient();

        public static HttpResponseMessage Send(string method, string route, byte[] body = null)
        {
            var request = new HttpRequestMessage(new HttpMethod(method), Base + route);
            // Every POST carries a body, empty if none is given, labelled text/plain; a GET
            // carries no content.
            if (method == "POST")
            {
                request.Content = new ByteArrayContent(body ?? new byte[0]);
                request.Content.Headers.TryAddWithoutValidation("Content-Type", "text/plain");
            }
            // Blocks on the result, so transport failures arrive as AggregateException. Send
            // itself never asserts, so tests use it to check error statuses.
            return Client.SendAsync(request).Result;
        }

        public static string Get(string route)
        {
            return Answer("GET", route, null);
        }

        public static string Post(string route, string body = "")
        {
            return Answer("POST", route, Encoding.UTF8.GetBytes(body));
        }

        private static string Answer(string method, string route, byte[] body)
        {
            var response = Send(method, route, body);
            // Any non-success status fails the test, naming the method, route and status.
            Assert.True(response.IsSuccessStatusCode, method + " " + route + ": " + response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }
    }

    /// <summary>Points Mono's event log at a folder of this run and reads back what was written.</summary>
    public static class EventLogs
    {
        public static readonly string Dir = Path.Combine(Path.GetTempPath(), "sigweb-tests-eventlog");

        static EventLogs()
        {
            // Removes logs from an earlier run so they cannot satisfy this run's assertions.
            if (Directory.Exists(Dir))
                Directory.Delete(Dir, true);
            // MONO_EVENTLOG_TYPE "local:<dir>" makes Mono's EventLog store entries as files under
            // that folder.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Dir);
        }

        public static string All()
        {
            // Before anything is logged the folder may not exist, and the answer is then empty.
            if (!Directory.Exists(Dir))
                return "";
            // Files are sorted by path so the joined text has a stable order.
            return string.Join("\n", Directory.GetFiles(Dir, "*", SearchOption.AllDirectories).OrderBy(f => f).Select(File.ReadAllText));
        }
    }
}
