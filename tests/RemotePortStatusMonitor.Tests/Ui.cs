using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Calranex.Unity.Connection.RemotePortStatusMonitor;

namespace RemotePortStatusMonitor.Tests
{
    /// <summary>
    /// The program as a person runs it: FrmMain on its own UI thread, connected through its dialog
    /// to a status output server played by this class, which sends the lines a test gives it.
    /// Dialogs are answered by finding them and pressing their buttons.
    /// </summary>
    public static class Ui
    {
        public static readonly FrmMain Main;
        public static readonly string ProgramFolder;
        public static readonly string EmptyServerMessage;
        public static readonly string NoServerMessage;
        private static readonly NetworkStream _Feed;
        private static int _SyncCount;

        static Ui()
        {
            // A program's folder ends with a separator, and the program relies on it; the test
            // host's application domain is set up without one.
            var setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
            setup.ApplicationBase = ProgramFolder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/";
            var listener = new TcpListener(IPAddress.Loopback, frmRemoteConnection.PortStatusOutputPort);
            listener.Start();
            FrmMain main = null;
            var ui = new Thread(() => Application.Run(main = FrmMain.Default));
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            WaitUntilTrue(() => main != null && main.IsHandleCreated);
            Main = main;

            Form connect = Dialog();
            EmptyServerMessage = ConnectTo(connect, "");
            NoServerMessage = ConnectTo(connect, "127.0.0.2");
            Do(() => connect.Controls.OfType<ComboBox>().Single().Text = "127.0.0.1");
            Press(connect, "Connect");
            _Feed = listener.AcceptTcpClient().GetStream();
        }

        private static string ConnectTo(Form connect, string strServer)
        {
            Do(() => connect.Controls.OfType<ComboBox>().Single().Text = strServer);
            Press(connect, "Connect");
            return Answer("OK");
        }

        public static void Do(Action action)
        {
            Main.Invoke(action);
        }

        public static T Get<T>(Func<T> func)
        {
            return (T)Main.Invoke(func);
        }

        /// <summary>
        /// Clicks a menu item and returns at once, since the click may open a modal dialog.
        /// </summary>
        public static void Click(ToolStripItem item)
        {
            Main.BeginInvoke(new Action(item.PerformClick));
        }

        /// <summary>
        /// Sends lines as the server does, then a line for port 500, and waits until the grid
        /// shows that one, so that the program has taken in all the lines before it.
        /// </summary>
        public static void Send(params string[] lines)
        {
            string strSync = "sync " + (++_SyncCount);
            Write(lines.Concat(new[] { "out,500,State," + strSync }));
            WaitUntilTrue(() => Get(() => Convert.ToString(Main.gridPorts.Rows[499].Cells["Status"].Value)) == strSync);
        }

        /// <summary>
        /// Sends lines while updates are paused, when the grid cannot tell that they were taken in.
        /// </summary>
        public static void SendWhilePaused(params string[] lines)
        {
            Write(lines);
            Thread.Sleep(1500);
        }

        private static void Write(System.Collections.Generic.IEnumerable<string> lines)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(string.Concat(lines.Select(l => l + "\n")));
            _Feed.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// The newest visible modal window other than the main form.
        /// </summary>
        public static Form Dialog()
        {
            Form found = null;
            WaitUntilTrue(() => (found = Get(() => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal))) != null);
            return found;
        }

        public static bool DialogOpen()
        {
            Thread.Sleep(300);
            return Get(() => Application.OpenForms.Cast<Form>().Any(f => f.Visible && f.Modal));
        }

        public static void Press(Form dialog, string strButton)
        {
            Main.BeginInvoke(new Action(() => dialog.Controls.OfType<Button>().First(b => b.Text.Replace("&", "").Trim() == strButton).PerformClick()));
            Thread.Sleep(100);
        }

        /// <summary>
        /// Reads the open message box, presses one of its buttons and returns the message.
        /// </summary>
        public static string Answer(string strButton)
        {
            Form box = Dialog();
            string strText = Get(() => (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
            Press(box, strButton);
            WaitUntilTrue(() => !Get(() => box.Visible));
            return strText;
        }

        /// <summary>
        /// Selects a port's grid row, as a click on it does.
        /// </summary>
        public static void SelectPort(int iPort)
        {
            Do(() => Main.gridPorts.CurrentCell = Main.gridPorts.Rows[iPort - 1].Cells[1]);
        }

        public static string PaneText()
        {
            return Get(() => Main.textPortOutput.Text);
        }

        /// <summary>
        /// Puts a recording explorer.exe first on PATH and returns the file it writes its
        /// arguments to.
        /// </summary>
        public static string RecordExplorer()
        {
            string strFolder = Path.Combine(Path.GetTempPath(), "rpsm-explorer");
            string strRecord = Path.Combine(strFolder, "opened.txt");
            Directory.CreateDirectory(strFolder);
            File.Delete(strRecord);
            string strScript = Path.Combine(strFolder, "explorer.exe");
            File.WriteAllText(strScript, "#!/bin/sh\necho \"$*\" >> " + strRecord + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + strScript).WaitForExit();
            string strPath = Environment.GetEnvironmentVariable("PATH");
            if (!strPath.StartsWith(strFolder))
            {
                Environment.SetEnvironmentVariable("PATH", strFolder + ":" + strPath);
            }
            return strRecord;
        }

        public static void WaitUntilTrue(Func<bool> condition)
        {
            DateTime until = DateTime.Now.AddSeconds(20);
            while (!condition())
            {
                if (DateTime.Now > until)
                {
                    throw new TimeoutException("The program did not get there in time");
                }
                Thread.Sleep(50);
            }
        }
    }
}
