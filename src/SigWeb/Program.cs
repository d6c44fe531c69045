/*
 * Runs the SigREST Windows service under the service control manager, and writes any exception
 * that escapes the run to the event log.
 */
using log4net;
using System;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceProcess;


using static System.Net.Mime.MediaTypeNames;


namespace SigWeb
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            try {
                ServiceBase.Run(new SigREST());
            } catch (Exception e) {
                // The message and stack trace go to the SigREST source instead of ending the
                // process with an unhandled exception.
                EventLog.WriteEntry("SigREST", "Main Error: " + e.Message + ". " + e.StackTrace);
            }
        }
    }
}
