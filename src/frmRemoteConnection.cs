using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calranex.Utility;

namespace Calranex.Unity.Connection.RemotePortStatusMonitor
{
    /// <summary>
    /// Asks for the Connection server and connects FrmMain's socket to its port status output.
    /// Servers that answered are remembered, newest first, in servers.txt beside the program.
    /// </summary>
    public class frmRemoteConnection : Form
    {
        /// <summary>
        /// The port on which a Connection server writes its port status output.
        /// </summary>
        public const int PortStatusOutputPort = 5000;

        private static readonly string _ServerListFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "servers.txt");
        private static frmRemoteConnection defaultInstance;

        internal Label lblServerName;
        internal ComboBox cmbServerName;
        internal Button buttonConnect;
        internal Button buttonCancel;

        public static frmRemoteConnection Default
        {
            get { return defaultInstance ?? (defaultInstance = new frmRemoteConnection()); }
        }

        public frmRemoteConnection()
        {
            lblServerName = new Label { Text = "Connection server name or IP address:", Location = new System.Drawing.Point(12, 12), AutoSize = true };
            cmbServerName = new ComboBox { Location = new System.Drawing.Point(12, 32), Width = 330 };
            buttonConnect = new Button { Text = "&Connect", Location = new System.Drawing.Point(186, 66), Width = 75 };
            buttonCancel = new Button { Text = "C&ancel", Location = new System.Drawing.Point(267, 66), Width = 75 };
            buttonConnect.Click += new EventHandler(buttonConnect_Click);
            buttonCancel.Click += new EventHandler(buttonCancel_Click);
            Controls.AddRange(new Control[] { lblServerName, cmbServerName, buttonConnect, buttonCancel });
            AcceptButton = buttonConnect;
            CancelButton = buttonCancel;
            ClientSize = new System.Drawing.Size(354, 102);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Connect to a Connection server";

            if (File.Exists(_ServerListFile))
            {
                cmbServerName.Items.AddRange(File.ReadAllLines(_ServerListFile));
                if (cmbServerName.Items.Count > 0)
                {
                    cmbServerName.SelectedIndex = 0;
                }
            }
        }

        public void buttonConnect_Click(object sender, EventArgs e)
        {
            string strServerName = cmbServerName.Text.Trim();
            if (strServerName.Length < 1)
            {
                MessageBox.Show("Enter the name or IP address of the Connection server");
                return;
            }

            Cursor = Cursors.WaitCursor;
            bool bConnected = FrmMain.Default.RemoteSocket.Connect(strServerName, PortStatusOutputPort, false, 5000);
            Cursor = Cursors.Default;
            if (!bConnected)
            {
                Logger.Log("(error) connecting to " + strServerName + " in buttonConnect_Click on frmRemoteConnection:" + FrmMain.Default.RemoteSocket.LastErrorText, true, true, false, false, false, false, false);
                MessageBox.Show("Could not connect to " + strServerName + " on port " + PortStatusOutputPort + " - check the name and that the server is running.\r\n" + FrmMain.Default.RemoteSocket.LastErrorText);
                return;
            }

            File.WriteAllLines(_ServerListFile, new[] { strServerName }.Concat(cmbServerName.Items.Cast<string>().Where(s => s != strServerName)));
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// FrmMain starts reading as soon as this dialog closes, so there is nothing to go on to.
        /// </summary>
        public void buttonCancel_Click(object sender, EventArgs e)
        {
            GlobalItems.FinalExit(false);
        }
    }
}
