using System.Windows.Forms;

namespace Calranex.Unity.Connection.RemotePortStatusMonitor
{
    /// <summary>
    /// Shows the port status output lines as they are received.
    /// </summary>
    public class frmRawView : Form
    {
        private static frmRawView defaultInstance;

        internal TextBox textOutput;

        public static frmRawView Default
        {
            get
            {
                if (defaultInstance == null || defaultInstance.IsDisposed)
                {
                    defaultInstance = new frmRawView();
                }
                return defaultInstance;
            }
        }

        public frmRawView()
        {
            textOutput = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill };
            Controls.Add(textOutput);
            ClientSize = new System.Drawing.Size(800, 400);
            Text = "Raw port output";
        }
    }
}
