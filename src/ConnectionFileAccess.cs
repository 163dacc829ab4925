using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Renci.SshNet;

namespace Calranex.Utility
{
    /// <summary>
    /// Root file access to a Connection server over SSH: finds and copies the server's files.
    /// Remote commands and their answers are written to the log as debug lines.
    /// </summary>
    public class ConnectionFileAccess
    {
        private const string _ServerLogFolder = "/var/opt/calranex/connection/log/";

        private SshClient _Ssh;
        private SftpClient _Sftp;

        /// <summary>
        /// The form kept responsive, with a wait cursor, while a background task runs.
        /// </summary>
        public Form InvokingForm { get; set; }

        public bool Connected
        {
            get { return _Sftp != null && _Sftp.IsConnected; }
        }

        public ConnectionFileAccess(Form invokingForm)
        {
            InvokingForm = invokingForm;
        }

        public bool AttachToConnectionServer(string strServerName, string strLogin, string strPassword)
        {
            Close();
            var ssh = new SshClient(strServerName, strLogin, strPassword);
            var sftp = new SftpClient(strServerName, strLogin, strPassword);
            try
            {
                ssh.Connect();
                sftp.Connect();
            }
            catch (Exception ex)
            {
                Logger.Log("(error) attaching to " + strServerName + " as " + strLogin + " in AttachToConnectionServer:" + ex.Message, true, true, false, false, false, false, false);
                ssh.Dispose();
                sftp.Dispose();
                return false;
            }
            _Ssh = ssh;
            _Sftp = sftp;
            return true;
        }

        public bool RemoteFileExists(string strRemotePath)
        {
            bool bExists = _Sftp.Exists(strRemotePath);
            Logger.Log("(debug) exists " + strRemotePath + ": " + bExists, false, true, false, true, false, false, false);
            return bExists;
        }

        public void CopyRemoteFileToLocal(string strRemotePath, string strLocalPath, bool bOverwrite)
        {
            Logger.Log("(debug) copy " + strRemotePath + " to " + strLocalPath, false, true, false, true, false, false, false);
            using (var file = new FileStream(strLocalPath, bOverwrite ? FileMode.Create : FileMode.CreateNew))
            {
                _Sftp.DownloadFile(strRemotePath, file);
            }
        }

        /// <summary>
        /// Lists every file under the server's log folder that holds the GUID into
        /// strGrepResultsFile and copies each into strLocalFolder, off the UI thread.
        /// </summary>
        public bool GetAllCallRelatedFiles_Background(string strCallGuid, string strGrepResultsFile, string strLocalFolder)
        {
            Task<bool> work = Task.Run(() => GetAllCallRelatedFiles(strCallGuid, strGrepResultsFile, strLocalFolder));
            if (InvokingForm != null)
            {
                InvokingForm.Cursor = Cursors.WaitCursor;
            }
            while (!work.IsCompleted)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            if (InvokingForm != null)
            {
                InvokingForm.Cursor = Cursors.Default;
            }
            return work.Result;
        }

        private bool GetAllCallRelatedFiles(string strCallGuid, string strGrepResultsFile, string strLocalFolder)
        {
            try
            {
                string strCommand = "grep -l -r -F -- '" + strCallGuid + "' " + _ServerLogFolder;
                Logger.Log("(debug) remote command: " + strCommand, false, true, false, true, true, false, false);
                SshCommand command = _Ssh.RunCommand(strCommand);
                Logger.Log("(debug) remote answer, exit status " + command.ExitStatus + ":" + command.Result + command.Error, false, true, false, true, true, false, false);

                // grep exits with 1 when nothing matches and above 1 on an error.
                if (command.ExitStatus > 1)
                {
                    Logger.Log("(error) searching the server's logs for " + strCallGuid + ":" + command.Error, true, true, false, false, true, false, false);
                    return false;
                }

                File.WriteAllText(strGrepResultsFile, command.Result);
                foreach (string strRemotePath in command.Result.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    CopyRemoteFileToLocal(strRemotePath, Path.Combine(strLocalFolder, Path.GetFileName(strRemotePath)), true);
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Log("(error) gathering the server's files for " + strCallGuid + ":" + ex.Message, true, true, false, false, true, false, false);
                return false;
            }
        }

        public void Close()
        {
            if (_Ssh != null)
            {
                _Ssh.Dispose();
                _Sftp.Dispose();
            }
            _Ssh = null;
            _Sftp = null;
        }
    }
}
