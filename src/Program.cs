using System;
using System.Windows.Forms;

namespace Calranex.Unity.Connection.RemotePortStatusMonitor
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(FrmMain.Default);
        }
    }
}
