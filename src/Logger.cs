using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Calranex.Utility
{
    /// <summary>
    /// The program's diagnostic log, one file a run under the program folder's logs folder.
    /// </summary>
    public static class Logger
    {
        private static readonly LoggingEx _Log = new LoggingEx("");

        /// <summary>
        /// While false, lines marked bDebug are not written.
        /// </summary>
        public static bool DebugMode { get; set; }

        /// <summary>
        /// Starts a new log file; with iDaysToKeep above 0, files of the same prefix older than
        /// that many days are deleted.
        /// </summary>
        public static void StartLogging(string strPrefix, string strServerName, int iDaysToKeep)
        {
            _Log.StartLogging(strPrefix, strServerName, "log", true, null);
            if (iDaysToKeep > 0)
            {
                foreach (string strFile in Directory.GetFiles(Path.GetDirectoryName(_Log.CurrentLogFileName), strPrefix + "_*.log"))
                {
                    if (File.GetLastWriteTime(strFile) < DateTime.Now.AddDays(-iDaysToKeep))
                    {
                        File.Delete(strFile);
                    }
                }
            }
        }

        public static void Log(string strText, bool bErrorOrWarning, bool bTimeStamp, bool bEchoToConsole, bool bDebug, bool bFromWorkerThread, bool bBlankLineAfter, bool bShowMessage)
        {
            if (bDebug && !DebugMode)
            {
                return;
            }
            if (bFromWorkerThread)
            {
                strText = "[thread " + Thread.CurrentThread.ManagedThreadId + "] " + strText;
            }
            _Log.Log(strText, bErrorOrWarning, bTimeStamp, bEchoToConsole);
            if (bBlankLineAfter)
            {
                _Log.Log("", false, false, bEchoToConsole);
            }
            if (bShowMessage)
            {
                MessageBox.Show(strText);
            }
        }

        public static void StopLogging()
        {
            _Log.StopLogging();
        }

        /// <summary>
        /// Creates the folder, emptied first when bEmptyFirst is set.
        /// </summary>
        public static void CreateTempFolder(string strFolder, bool bEmptyFirst)
        {
            if (bEmptyFirst && Directory.Exists(strFolder))
            {
                Directory.Delete(strFolder, true);
            }
            Directory.CreateDirectory(strFolder);
        }
    }
}
