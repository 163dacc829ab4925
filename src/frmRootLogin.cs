/*
 * Collects a login name and password in a dialog that hides instead of closing, so callers read
 * LoginName, Password and CancelHit afterwards. OK stores both values only when neither box is
 * empty; Cancel clears them and sets CancelHit.
 */
using System;
using System.Windows.Forms;
using Calranex.Unity.Connection.RemotePortStatusMonitor.My;

namespace Calranex.Unity.Connection.RemotePortStatusMonitor
{
    public partial class frmRootLogin : Form
    {
        #region Properties

        private string __LoginName;

        public string LoginName
        {
            get { return __LoginName; }
            private set { __LoginName = value; }
        }

        private string __Password;

        public string Password
        {
            get { return __Password; }
            private set { __Password = value; }
        }

        private bool __CancelHit;

        public bool CancelHit
        {
            get { return __CancelHit; }
            private set { __CancelHit = value; }
        }

        #endregion

        #region Event Listener

        public void buttonCancel_Click(object sender, EventArgs e)
        {
            // Clearing both values means a caller reading them after a cancel gets empty strings
            // rather than an earlier entry.
            LoginName = "";
            Password = "";
            CancelHit = true;
            Hide();
        }

        public void buttonOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Abort;

            // On an empty field the message shows and the dialog stays open, with the previous
            // LoginName, Password and CancelHit left unchanged.
            if (txtRootLogin.Text.Length < 1)
            {
                MessageBox.Show("Invalid login name");
                return;
            }

            if (txtRootPassword.Text.Length < 1)
            {
                MessageBox.Show("Invalid password");
                return;
            }

            CancelHit = false;
            LoginName = txtRootLogin.Text;
            Password = txtRootPassword.Text;

            Hide();
        }

        public void buttonHelp_Click(object sender, EventArgs e)
        {
            GlobalItems.OpenHelpFile();
        }

        /// <summary>
        /// Every close request is cancelled, so the same instance stays alive and only Hide removes
        /// it from view.
        /// </summary>
        public void frmRootLogin_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e != null)
            {
                e.Cancel = true;
            }
        }

        #endregion
    }
}
