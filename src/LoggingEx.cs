using System;
using System.IO;
using System.Text;

namespace Calranex.Utility
{
    /// <summary>
    /// One log file at a time, written as the lines come and readable while it grows.
    /// </summary>
    public class LoggingEx
    {
        private readonly object _Lock = new object();
        private readonly string _LogFolder;
        private StreamWriter _Writer;

        public string CurrentLogFileName { get; private set; } = "";

        /// <summary>
        /// An empty folder means the program folder's logs folder.
        /// </summary>
        public LoggingEx(string strLogFolder)
        {
            _LogFolder = strLogFolder.Length > 0 ? strLogFolder : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs");
        }

        /// <summary>
        /// Opens PREFIX_SERVER_TIME.EXT, a new file each time, or with bNewFile false appends to
        /// PREFIX_SERVER.EXT. A null encoding writes UTF-8 without a byte order mark.
        /// </summary>
        public void StartLogging(string strPrefix, string strServerName, string strExtension, bool bNewFile, Encoding encoding)
        {
            lock (_Lock)
            {
                StopLogging();
                Directory.CreateDirectory(_LogFolder);
                string strName = strPrefix + "_" + strServerName + (bNewFile ? DateTime.Now.ToString("_yyyyMMdd_HHmmss_fff") : "") + "." + strExtension;
                CurrentLogFileName = Path.Combine(_LogFolder, strName);
                _Writer = new StreamWriter(CurrentLogFileName, true, encoding ?? new UTF8Encoding(false)) { AutoFlush = true };
            }
        }

        /// <summary>
        /// Writes the text as it is, ending it with a line break when it has none. Errors and
        /// warnings also go to the trace output, and bEchoToConsole copies the line to the console.
        /// </summary>
        public void Log(string strText, bool bErrorOrWarning, bool bTimeStamp, bool bEchoToConsole)
        {
            if (bTimeStamp)
            {
                strText = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + strText;
            }
            if (!strText.EndsWith("\n"))
            {
                strText += Environment.NewLine;
            }
            if (bErrorOrWarning)
            {
                System.Diagnostics.Trace.Write(strText);
            }
            if (bEchoToConsole)
            {
                Console.Write(strText);
            }
            lock (_Lock)
            {
                if (_Writer != null)
                {
                    _Writer.Write(strText);
                }
            }
        }

        public void StopLogging()
        {
            lock (_Lock)
            {
                if (_Writer != null)
                {
                    _Writer.Dispose();
                    _Writer = null;
                }
            }
        }
    }
}
