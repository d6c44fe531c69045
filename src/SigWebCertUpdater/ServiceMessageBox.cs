using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using SigWeb;

namespace SigWebCertUpdater
{
    /// <summary>
    /// Shows the updater's messages. The service has no window, so, as a Windows service must, it
    /// sends a message box to the user of the active console session. Each text is also written to
    /// the event log, so what was shown can be read where no one sees the box.
    /// </summary>
    internal static class ServiceMessageBox
    {
        //WTSGetActiveConsoleSessionId gives this when no session is attached to the console
        private const uint NO_ACTIVE_SESSION = 0xFFFFFFFF;

        //WTSSendMessage answers this when the user did not press a button in time
        private const int IDTIMEOUT = 32000;

        //How long, in seconds, the message box waits for the user
        private const int TIMEOUT_SECONDS = 300;

        [DllImport("kernel32.dll")]
        private static extern uint WTSGetActiveConsoleSessionId();

        [DllImport("wtsapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool WTSSendMessage(IntPtr hServer, uint sessionId, string pTitle, int titleLength, string pMessage, int messageLength, uint style, int timeout, out int pResponse, bool bWait);

        /// <summary>
        /// Shows the text titled Messages.Title and returns the button pressed. IDNOLOGGEDINUSERS
        /// means no active session, IDNOUSERRESPONSE a time-out, and IDERR a failed call or a
        /// missing API, as under Mono, where every prompt therefore ends without a yes.
        /// </summary>
        public static MB_RETURN Show(string text, MB_BUTTON buttons, MB_ICON icon)
        {
            MB_RETURN result;
            try
            {
                uint sessionId = WTSGetActiveConsoleSessionId();
                int response;
                // The lengths are in bytes, two for each UTF-16 character.
                if (sessionId == NO_ACTIVE_SESSION)
                    result = MB_RETURN.IDNOLOGGEDINUSERS;
                else if (!WTSSendMessage(IntPtr.Zero, sessionId, Messages.Title, Messages.Title.Length * 2, text, text.Length * 2, (uint)buttons | (uint)icon | (uint)MB_SPECIAL.MB_SETFOREGROUND, TIMEOUT_SECONDS, out response, true))
                    result = MB_RETURN.IDERR;
                else if (response == IDTIMEOUT)
                    result = MB_RETURN.IDNOUSERRESPONSE;
                else
                    result = (MB_RETURN)response;
            }
            catch (DllNotFoundException)
            {
                result = MB_RETURN.IDERR;
            }
            catch (EntryPointNotFoundException)
            {
                result = MB_RETURN.IDERR;
            }

            EventLog.WriteEntry(Constants.SOURCE_NAME, Messages.Title + ": " + text + " (" + result + ")");
            return result;
        }
    }
}
