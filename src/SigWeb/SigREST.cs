/*
 * Runs the SigWeb host as a Windows service, with a background thread that refreshes the
 * certificate on a schedule. OnStart logs the start arguments and starts SigWebHost. It then
 * launches the updater thread, which calls SigWebCertUpdater.Update and sleeps for the returned
 * milliseconds in half-hour slices. OnStop stops the host, clears the shared updateCert flag and
 * interrupts the thread, aborting it after two seconds.
 */
using System;
using System.Linq;
using System.ServiceProcess;
using System.Diagnostics;
using System.Threading;
using SslCertBinding.Net;


namespace SigWeb
{
    public class SigREST : ServiceBase
    {
        private Thread certificateUpdaterThread = null;
        private string sEvent;
        /// <summary>
        /// OnStop clears this flag on the service thread and the updater thread reads it, so
        /// volatile makes the write visible to the loop and to the slice checks.
        /// </summary>
        private volatile bool updateCert = true;

        static string[] commands = { "enableLogging" };

        public SigREST()
        {
            this.ServiceName = "SigREST";
            sEvent = "Initialized SigREST";

            // Creating a source needs administrative rights and ties it to a custom log, where the
            // later WriteEntry calls with this source are stored.
            if (!EventLog.SourceExists("SigREST"))
                System.Diagnostics.EventLog.CreateEventSource("SigREST", "Contoso");

            EventLog.WriteEntry("SigREST", sEvent);
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                EventLog.WriteEntry("SigREST", "Starting SigWeb Service");

                if (args != null)
                {
                    string sArguments = "";
                    for (int i = 0; i < args.Length; i++)
                    {
                        sArguments += args[i];
                        if ((args.Length - 1)!= i)
                        {
                            sArguments += ", ";
                        }
                    }

                    // An empty args array joins to an empty string and is reported as no
                    // arguments, and so are arguments that are all whitespace.
                    if (string.IsNullOrEmpty(sArguments) || string.IsNullOrWhiteSpace(sArguments))
                    {
                        EventLog.WriteEntry("SigREST", "Running... No Arguments");
                    }
                    else
                    {
                        EventLog.WriteEntry("SigREST", "Running... Arguments: " + sArguments);
                    }
                }

                // If the host fails to start, the catch below logs it and rethrows, so the start
                // fails and the updater thread is never created.
                SigWebHost.Start();

                certificateUpdaterThread = new Thread(() =>
                {
                    try
                    {
                        while (updateCert)
                        {
                            EventLog.WriteEntry("SigREST", "SigWeb Certificate Updater Process Started...");

                            int iWaitMilliseconds = SigWebCertUpdater.Update();

                            EventLog.WriteEntry("SigREST", "SigWeb Certificate Updater Process set to run in " + TimeSpan.FromMilliseconds(iWaitMilliseconds).TotalHours.ToString() + " hours.");

                            //Sleep in 30 min
                            int iCheckTimes = iWaitMilliseconds / Constants.HALF_HR_IN_MS;

                            // Integer division drops any remainder, so a wait of 2.5 slices gives
                            // two sleeps and a wait shorter than one slice gives none, which makes
                            // Update run again at once.
                            for (int i = 0; i < iCheckTimes; i++)
                            {
                                // Checked before each slice, so a cleared flag ends the thread
                                // within one slice even without an interrupt.
                                if (!updateCert)
                                    return;

                                Thread.Sleep(Constants.HALF_HR_IN_MS);
                            }
                        }
                    }
                    catch (ThreadInterruptedException)
                    {
                        // OnStop's Interrupt wakes Sleep with this exception, and the thread ends
                        // after this entry.
                        EventLog.WriteEntry("SigREST", "SigWeb Certificate Updater Thread Interrupted");
                    }
                    catch (Exception ex)
                    {
                        EventLog.WriteEntry("SigREST", "SigWeb Certificate Updater Thread Exception: " + ex.Message);
                    }
                });
                certificateUpdaterThread.IsBackground = true;
                certificateUpdaterThread.Start();
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("SigREST", "SigWeb Critical Error: " + ex.Message + Environment.NewLine + ex.StackTrace, EventLogEntryType.Error);
                // Rethrowing makes the service controller treat the start as failed.
                throw;
            }
        }

        protected override void OnStop()
        {
            try
            {
                SigWebHost.Stop();
            }
            catch (Exception ex)
            {
                // A failure to stop the host is only logged, so the updater thread below is still
                // shut down.
                EventLog.WriteEntry("SigREST", "SigWeb Critical Error: " + ex.Message + Environment.NewLine + ex.StackTrace, EventLogEntryType.Error);
            }

            try
            {
                updateCert = false;
                if (certificateUpdaterThread != null)
                {
                    certificateUpdaterThread.Interrupt();
                    // Gives the thread up to 2000 ms to reach its catch block and exit before
                    // Abort forces it to end.
                    if (!certificateUpdaterThread.Join(2000))
                    {
                        certificateUpdaterThread.Abort();
                    }
                }
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("SigREST", "SigWeb Critical Error: " + ex.Message + Environment.NewLine + ex.StackTrace, EventLogEntryType.Error);
            }
        }
    }
}
