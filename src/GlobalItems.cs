using System;
using System.Threading;
using System.Windows.Forms;
using Calranex.Utility;

namespace Calranex.Unity.Connection.RemotePortStatusMonitor
{
    /// <summary>
    /// State and actions shared by the program's forms.
    /// </summary>
    public static class GlobalItems
    {
        public static LoggingEx oRawOutputLog;
        public static ConnectionFileAccess oRemoteFileAccess;

        private static int _ExitStarted;

        /// <summary>
        /// Opens the help page shipped beside the program, the way folders are opened.
        /// </summary>
        public static void OpenHelpFile()
        {
            string strHelpFile = AppDomain.CurrentDomain.BaseDirectory + "Help.html";
            try
            {
                System.Diagnostics.Process.Start("explorer.exe", strHelpFile);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not open help file at:" + strHelpFile + "\r\nError=" + ex.Message);
            }
        }

        /// <summary>
        /// Stops the logs, closes the remote file access and ends the process. Only the first call
        /// does the work, whichever thread makes it.
        /// </summary>
        public static void FinalExit(bool bErrorExit)
        {
            if (Interlocked.Exchange(ref _ExitStarted, 1) == 1)
            {
                return;
            }

            if (oRawOutputLog != null)
            {
                oRawOutputLog.StopLogging();
            }
            Logger.StopLogging();

            if (oRemoteFileAccess != null)
            {
                oRemoteFileAccess.Close();
            }

            Environment.Exit(bErrorExit ? 1 : 0);
        }
    }
}
