/*
 * Runs SigREST the way a service host would, calling its protected OnStart and OnStop by
 * reflection. The tests then check that the REST host answers, that the startup lines reach the
 * redirected event log, and that the host is gone after stopping. A separate test checks that the
 * project installer registers the service for automatic start under LocalSystem.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using Xunit;

namespace SigWeb.Tests
{
    /// <summary>SigREST started and stopped as mono-service does, through OnStart and OnStop.</summary>
    public class ServiceTests
    {
        private static void Call(ServiceBase service, string name, params object[] args)
        {
            // OnStart and OnStop are protected on ServiceBase; invoking the base MethodInfo still
            // runs SigREST's overrides.
            typeof(ServiceBase).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, args);
        }

        [Fact]
        public void OnStartServesAndStartsTheUpdaterAndOnStopEndsBoth()
        {
            // Reading Dir runs EventLogs' static constructor, which redirects the event log before
            // the service writes anything.
            Assert.NotNull(EventLogs.Dir);
            var service = new SigREST();
            // OnStart takes one string[] parameter, so the arguments are wrapped in an object[].
            Call(service, "OnStart", new object[] { new[] { "enableLogging", "verbose" } });
            try
            {
                Assert.Contains("up and running", Rest.Get(""));
                var wait = Stopwatch.StartNew();
                // Waits up to 20 s, checking every 100 ms, for the updater's start line before
                // reading the whole log.
                while (!EventLogs.All().Contains("SigWeb Certificate Updater Process Started") && wait.ElapsedMilliseconds < 20000)
                    System.Threading.Thread.Sleep(100);
                string log = EventLogs.All();
                Assert.Contains("Initialized SigREST", log);
                Assert.Contains("Starting SigWeb Service", log);
                Assert.Contains("Running... Arguments: enableLogging, verbose", log);
                Assert.Contains("SigWeb Certificate Updater Process Started", log);
            }
            finally
            {
                Call(service, "OnStop");
            }
            // Once stopped, nothing listens on the port, and the blocked HttpClient call surfaces
            // the failure as an AggregateException.
            Assert.Throws<AggregateException>(() => Rest.Get(""));
        }

        [Fact]
        public void InstallerInstallsTheSigRestServiceToStartAutomatically()
        {
            var installers = new ProjectInstaller().Installers;
            var service = installers.OfType<ServiceInstaller>().Single();
            Assert.Equal(new SigREST().ServiceName, service.ServiceName);
            Assert.Equal(ServiceStartMode.Automatic, service.StartType);
            Assert.Equal(ServiceAccount.LocalSystem, installers.OfType<ServiceProcessInstaller>().Single().Account);
        }
    }
}
