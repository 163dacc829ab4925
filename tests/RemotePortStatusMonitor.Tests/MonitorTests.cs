/*
 * Exercises the monitor end to end through Ui, which runs one FrmMain on its own UI thread and
 * plays the server that feeds it status lines. Each test writes lines with Ui.Send, which returns
 * only after a sync line for port 500 shows in the grid, and then reads grid cells, pane text,
 * files or message boxes. Every read of a control goes through Ui.Get or Ui.Do, so it runs on the
 * UI thread. Menu items that open a modal dialog are clicked with Ui.Click, and the dialog is then
 * found and answered. All tests share the one program, its menus' on/off states and the sync port,
 * so each test uses ports of its own and turns off any toggle it turns on.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calranex.Unity.Connection.RemotePortStatusMonitor;
using Xunit;

namespace RemotePortStatusMonitor.Tests
{
    /// <summary>
    /// Each test sends lines for ports of its own, since all share the one running program.
    /// </summary>
    public class MonitorTests
    {
        /// <summary>
        /// A 32-character call GUID. The right-click test sends its first eight characters alone as
        /// the short form, and gathering writes into a CallData folder named after it.
        /// </summary>
        private const string CallA = "0f3c2a9e5b7d4e1f8a6c9b2d4e7f1a3c";
        /// <summary>
        /// Sent on port 130 right after CallA's conversation line. The gathered flow for CallA has
        /// two lines, so this call line is left out of it.
        /// </summary>
        private const string CallB = "7a1b3c5d7e9f4a2b6c8d0e1f3a5b7c9d";
        /// <summary>
        /// Ui gives this folder a trailing separator, which the help path check below relies on
        /// when it appends "Help.html" with no separator.
        /// </summary>
        private static readonly string ProgramFolder = Ui.ProgramFolder;

        private static FrmMain Main
        {
            get { return Ui.Main; }
        }

        /// <summary>
        /// Grid rows are zero-based, so port N is row N-1; port 1 is row 0 and port 512 is row 511.
        /// Convert.ToString turns an empty (null) cell into "".
        /// </summary>
        private static string Cell(int iPort, string strColumn)
        {
            return Ui.Get(() => Convert.ToString(Main.gridPorts.Rows[iPort - 1].Cells[strColumn].Value));
        }

        /// <summary>
        /// Counts only visible rows. The test below compares this count before and after sending
        /// bad lines, to show that none of them made another port's row appear.
        /// </summary>
        private static int ShownRows()
        {
            return Ui.Get(() => Main.gridPorts.Rows.Cast<DataGridViewRow>().Count(r => r.Visible));
        }

        /// <summary>
        /// Opens the file with FileShare.ReadWrite so that reading does not clash with a handle the
        /// program may still hold open for writing.
        /// </summary>
        private static string ReadShared(string strFile)
        {
            using (var reader = new StreamReader(new FileStream(strFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return reader.ReadToEnd();
            }
        }

        private static string DiagLog()
        {
            // Takes the Diag_*.log file written most recently. Last() throws if the logs folder
            // holds no such file.
            return ReadShared(Directory.GetFiles(Path.Combine(ProgramFolder, "logs"), "Diag_*.log").OrderBy(File.GetLastWriteTime).Last());
        }

        private static string CallLine(int iPort, string strGuid)
        {
            // Builds a CallData line like the one in the grid test, with a CallGUID field added so
            // that gathering can find the call.
            return "out," + iPort + ",CallData,call type=1 CallGUID=" + strGuid + ",,,Origin=4,Reason=1,,,,,,,PortDisplayName=Front Desk";
        }

        [Fact]
        public void Connecting_needs_a_server_name_and_a_server_that_answers()
        {
            Assert.Equal("Enter the name or IP address of the Connection server", Ui.EmptyServerMessage);
            Assert.StartsWith("Could not connect to 127.0.0.2 on port 5000", Ui.NoServerMessage);
        }

        [Fact]
        public void Lines_show_each_port_in_the_grid_and_its_call_flow_in_the_pane()
        {
            Ui.Send("out,10,State,state=IDLE",
                "out,10,CallData,call type=1,,,Origin=4,Reason=1,,,,,,,PortDisplayName=Front Desk",
                "out,10,Application,--> conversation Greeting",
                "out,10,Application,Prompt Name - /opt/calranex/connection/share/prompts/enu/WelcomeGreeting.wav",
                "out,10,Application,Prompt Name - /opt/calranex/connection/share/prompts/enu/Missing.wav",
                "out,10,Application,<-- conversation Greeting",
                "out,10,CallData,call type=1,,,Origin=2,Reason=64,,,,,,,PortDisplayName=Front Desk",
                "out,11,Display,conv=SALogin,state=Prompting");

            // The PortName cell takes the value of PortDisplayName. Status shows the last
            // comma-separated field of the newest line for that port. Port 11 never sent a name,
            // so it shows {unknown}.
            Assert.Equal("Front Desk", Cell(10, "PortName"));
            Assert.Equal("PortDisplayName=Front Desk", Cell(10, "Status"));
            Assert.Equal("{unknown}", Cell(11, "PortName"));
            Assert.Equal("state=Prompting", Cell(11, "Status"));

            // Port 11 is selected first, so selecting port 10 is a change of row that refills the
            // pane with port 10's lines.
            Ui.SelectPort(11);
            Ui.SelectPort(10);
            string[] lines = Ui.Get(() => Main.textPortOutput.Lines);
            const string time = @"^\d\d:\d\d:\d\d, ";
            Assert.Matches(time + @"state=IDLE$", lines[0]);
            Assert.Matches(time + @"New Call,call type=1,,, Origin=4, Reason=1,,,,,,, PortDisplayName=Front Desk,\[Origin=External\],\[Reason=Direct\]$", lines[1]);
            Assert.Matches(time + @"--> conversation Greeting$", lines[2]);
            // Prompt lines are indented by eight spaces, and each is followed by a Prompt Text
            // line. lines[5] is the Missing.wav name line and is not checked; its text line says
            // the prompt is unknown.
            Assert.Matches(time + @" {8}Prompt Name - /opt/.*/WelcomeGreeting.wav$", lines[3]);
            Assert.Matches(time + @" {8}Prompt Text -\[Hello, you have reached the voice messaging system.\]$", lines[4]);
            Assert.Matches(time + @" {8}Prompt Text -\[unknown prompt Missing.wav\]$", lines[6]);
            Assert.Matches(time + @"<-- conversation Greeting$", lines[7]);
            Assert.Matches(time + @"New Call,.*\[Origin=Internal\],\[Reason=Redirect\]$", lines[8]);

            Func<int, Tuple<bool, Color>> look = iLine => Ui.Get(() =>
            {
                Main.textPortOutput.Select(Main.textPortOutput.GetFirstCharIndexFromLine(iLine) + 12, 3);
                return Tuple.Create(Main.textPortOutput.SelectionFont.Bold, Main.textPortOutput.SelectionColor);
            });
            Assert.True(look(1).Item1);
            Assert.False(look(2).Item1);
            Assert.Equal(look(1).Item2, look(2).Item2);
            Assert.NotEqual(look(1).Item2, look(8).Item2);
        }

        [Fact]
        public void Port_512_works_and_bad_or_out_of_service_lines_change_nothing()
        {
            Ui.Send("out,512,State,state=ACTIVE", "out,20,State,state=IDLE");
            Assert.Equal("state=ACTIVE", Cell(512, "Status"));
            // At this point ports 20, 500 and 512 are showing. Port 512 is the highest valid port.
            int iShown = ShownRows();

            // Each line is rejected: port 20's OutOfServiceReason record, ports 0 and 513 out of
            // range, "x" and an empty port that are not numbers, and "out,21" with no record type.
            Ui.Send("out,20,OutOfServiceReason,reason=maintenance", "out,0,State,port zero", "out,513,State,port 513",
                "out,x,State,port x", "out,,State,no port", "out,21");

            Assert.Equal(iShown, ShownRows());
            Assert.Equal("state=IDLE", Cell(20, "Status"));
            Ui.SelectPort(20);
            Assert.DoesNotContain("maintenance", Ui.PaneText());
        }

        [Fact]
        public void Name_renames_a_port_and_IsDeleted_marks_it_deleted()
        {
            // A Name record renames the port, and Status shows *renamed* instead of the name.
            Ui.Send("out,30,State,state=IDLE", "out,30,Name,Sales Line");
            Assert.Equal("Sales Line", Cell(30, "PortName"));
            Assert.Equal("*renamed*", Cell(30, "Status"));

            // IsDeleted needs no value and sets Status to *deleted*.
            Ui.Send("out,30,Display,conv=SALogin,state=Prompting", "out,30,IsDeleted,");
            Assert.Equal("*deleted*", Cell(30, "Status"));

            // A deleted port still takes lines. Selecting port 500 first makes the return to port
            // 30 reload the pane.
            Ui.Send("out,30,State,state=ACTIVE");
            Ui.SelectPort(500);
            Ui.SelectPort(30);
            string[] lines = Ui.Get(() => Main.textPortOutput.Lines);
            const string time = @"^\d\d:\d\d:\d\d, ";
            // lines[0] is the state=IDLE line. The deletion is written into the pane as "*Port
            // deleted*".
            Assert.Matches(time + @"\*renamed\*$", lines[1]);
            Assert.Matches(time + @"conv=SALogin, state=Prompting$", lines[2]);
            Assert.Matches(time + @"\*Port deleted\*$", lines[3]);
            Assert.Matches(time + @"state=ACTIVE$", lines[4]);

            // A Name record with no value field renames nothing, so Status falls back to the last
            // field, "Name".
            Ui.Send("out,31,State,state=IDLE", "out,31,Name");
            Assert.Equal("{unknown}", Cell(31, "PortName"));
            Assert.Equal("Name", Cell(31, "Status"));
        }

        [Fact]
        public void The_diagnostic_log_has_its_header_and_warns_of_unknown_record_types()
        {
            // The unknown Bogus record type is logged as a warning. The known State record type
            // right after it must not be.
            Ui.Send("out,40,Bogus,record type the monitor does not know", "out,40,State,state=IDLE");

            string strLog = DiagLog();
            Assert.Contains("Connection Remote Port Status Monitor, version=1.0.0", strLog);
            Assert.Contains("Remote Connection server=", strLog);
            Assert.Contains("Local Windows account info=", strLog);
            Assert.Contains("(warning) invalid call type encountered in ProcessInboundLine on frmMain:Bogus", strLog);
            Assert.DoesNotContain("frmMain:State", strLog);
        }

        private static void Find(string strText)
        {
            // Clicked without waiting, since the search dialog is modal. Its only text box is then
            // filled in and OK pressed.
            Ui.Click(Main.SearchToolStripMenuItem);
            Form box = Ui.Dialog();
            Ui.Do(() => box.Controls.OfType<TextBox>().Single().Text = strText);
            Ui.Press(box, "OK");
        }

        [Fact]
        public void Find_and_Find_Next_go_through_the_matches_and_wrap()
        {
            Ui.Send("out,50,State,alpha one", "out,50,State,alpha two");
            Ui.SelectPort(50);
            string strPane = Ui.PaneText();
            // The match offsets are taken from the pane text, which is what the selection start is
            // measured in.
            int iFirst = strPane.IndexOf("alpha");
            int iSecond = strPane.IndexOf("alpha", iFirst + 1);
            Func<int> selected = () => Ui.Get(() => Main.textPortOutput.SelectionStart);

            Find("alpha");
            Assert.Equal(iFirst, selected());
            Ui.Do(Main.FindNextToolStripMenuItem.PerformClick);
            Assert.Equal(iSecond, selected());
            // From the second and last match, two more Find Next clicks bring the selection back
            // to the first.
            Ui.Do(Main.FindNextToolStripMenuItem.PerformClick);
            Ui.Do(Main.FindNextToolStripMenuItem.PerformClick);
            Assert.Equal(iFirst, selected());

            Find("zzz");
            Assert.Equal("No matches found for that string", Ui.Answer("OK"));
            // An empty search string closes the dialog and shows no message box.
            Find("");
            Assert.False(Ui.DialogOpen());
        }

        [Fact]
        public void Select_All_and_Copy_put_the_output_on_the_clipboard()
        {
            Ui.Send("out,60,State,copy me");
            Ui.SelectPort(60);
            Ui.Do(Main.SelectAllToolStripMenuItem.PerformClick);
            Ui.Do(Main.CopyToolStripMenuItem.PerformClick);

            // Read on the UI thread, which Ui starts as STA, as clipboard access needs.
            string strCopied = Ui.Get(() => Clipboard.GetText());
            Assert.Contains("copy me", strCopied);
            Assert.Equal(Ui.PaneText(), strCopied);
        }

        [Fact]
        public void Clear_current_empties_the_pane_and_Clear_all_every_port()
        {
            Ui.Send("out,70,State,seventy", "out,512,State,last port");
            Ui.SelectPort(70);
            // Clear current empties only the selected port. Port 512's lines stay until Clear all.
            Ui.Do(Main.ClearCurrentPortOutputToolStripMenuItem.PerformClick);
            Assert.Equal("", Ui.PaneText());
            Ui.SelectPort(512);
            Assert.Contains("last port", Ui.PaneText());

            Ui.Do(Main.ClearAllPortOutputToolStripMenuItem.PerformClick);
            Assert.Equal("", Ui.PaneText());
            Ui.SelectPort(70);
            Assert.DoesNotContain("seventy", Ui.PaneText());
            Ui.SelectPort(512);
            Assert.DoesNotContain("last port", Ui.PaneText());
        }

        [Fact]
        public void Pause_all_updates_keeps_the_grid_and_the_pane_still()
        {
            Ui.Send("out,80,State,before");
            Ui.SelectPort(80);
            // The first click pauses updates. SendWhilePaused is used because Send waits for the
            // sync row, which stays still while paused.
            Ui.Do(Main.PauseAllUpdatesToolStripMenuItem.PerformClick);
            Ui.SendWhilePaused("out,80,State,during");
            Assert.Equal("before", Cell(80, "Status"));
            Assert.DoesNotContain("during", Ui.PaneText());

            // The second click resumes updates, so the next Send can succeed.
            Ui.Do(Main.PauseAllUpdatesToolStripMenuItem.PerformClick);
            Ui.Send("out,80,State,after");
            Assert.Equal("after", Cell(80, "Status"));
            Assert.Contains("after", Ui.PaneText());
        }

        [Fact]
        public void Pause_auto_scrolling_keeps_the_view_where_it_was()
        {
            // A hundred lines make the pane scroll. topLine reads the line under the pane's
            // top-left corner, so a value over 50 means the view followed the end.
            Ui.Send(Enumerable.Range(1, 100).Select(i => "out,90,State,line " + i).ToArray());
            Ui.SelectPort(90);
            Func<long> topLine = () => Ui.Get(() => Main.textPortOutput.GetLineFromCharIndex(Main.textPortOutput.GetCharIndexFromPosition(new Point(1, 1))));
            Assert.True(topLine() > 50);

            // Scrolls to the top and then pauses auto-scrolling. New lines must leave the top line
            // at 0 until the second click turns scrolling back on.
            Ui.Do(() => { Main.textPortOutput.SelectionStart = 0; Main.textPortOutput.ScrollToCaret(); });
            Ui.Do(Main.PauseAutoScrollingToolStripMenuItem.PerformClick);
            Ui.Send("out,90,State,line 101", "out,90,State,line 102");
            Assert.Equal(0, topLine());

            Ui.Do(Main.PauseAutoScrollingToolStripMenuItem.PerformClick);
            Ui.Send("out,90,State,line 103");
            Assert.True(topLine() > 50);
        }

        [Fact]
        public void View_raw_port_output_shows_the_lines_as_they_come()
        {
            Ui.Do(Main.ViewRawPortOutputdebugToolStripMenuItem.PerformClick);
            Ui.Send("out,100,State,raw line");
            // The raw view shows each line as received, ending in "\n". It is closed afterwards so
            // that the window does not stay open for later tests.
            Assert.Contains("out,100,State,raw line\n", Ui.Get(() => frmRawView.Default.textOutput.Text));
            Ui.Do(frmRawView.Default.Close);
        }

        [Fact]
        public void Log_all_output_writes_the_raw_lines_to_a_new_file_until_turned_off()
        {
            Ui.Click(Main.LogAllOutputToAFileToolStripMenuItem);
            // The message carries the log file's path right after its prefix. The file then starts
            // with the first line received after logging began.
            string strFirst = Ui.Answer("OK");
            Assert.StartsWith("Logging output to:", strFirst);
            string strFile = strFirst.Substring("Logging output to:".Length);
            Ui.Send("out,110,State,logged");
            string strLogged = ReadShared(strFile);
            Assert.StartsWith("out,110,State,logged\n", strLogged);

            // The second click stops logging, so the file must not change when more lines come in.
            Ui.Click(Main.LogAllOutputToAFileToolStripMenuItem);
            Assert.Equal("Logging stopped", Ui.Answer("OK"));
            Ui.Send("out,110,State,not logged");
            Assert.Equal(strLogged, ReadShared(strFile));

            // Starting again reports a different message, meaning a new file. The fourth click
            // stops logging again, so later tests run with it off.
            Ui.Click(Main.LogAllOutputToAFileToolStripMenuItem);
            Assert.NotEqual(strFirst, Ui.Answer("OK"));
            Ui.Click(Main.LogAllOutputToAFileToolStripMenuItem);
            Ui.Answer("OK");
        }

        [Fact]
        public void View_log_folder_and_Help_open_explorer_on_the_folder_and_the_help_page()
        {
            // PATH now finds a script named explorer.exe that appends its arguments to the record,
            // one line per launch.
            string strRecord = Ui.RecordExplorer();
            Ui.Do(Main.ViewLogFolderToolStripMenuItem.PerformClick);
            Ui.WaitUntilTrue(() => File.Exists(strRecord));
            Ui.Do(Main.HelpToolStripMenuItem1.PerformClick);
            // Waits for two lines, one from View log folder and one from Help, in that order.
            Ui.WaitUntilTrue(() => File.ReadAllLines(strRecord).Length == 2);

            string[] opened = File.ReadAllLines(strRecord);
            Assert.Equal(Path.Combine(ProgramFolder, "logs") + "/", opened[0]);
            Assert.Equal(ProgramFolder + "Help.html", opened[1]);
            Assert.Contains("root", File.ReadAllText(opened[1]));
        }

        [Fact]
        public void About_shows_the_name_and_version()
        {
            Ui.Click(Main.AboutToolStripMenuItem);
            Form about = Ui.Dialog();
            // The labels are joined with "|", so the name and version must be adjacent labels in
            // control order.
            string strLabels = Ui.Get(() => string.Join("|", about.Controls.OfType<Label>().Select(l => l.Text)));
            Assert.Contains("Connection Remote Port Status Monitor|Version 1.0.0", strLabels);
            Ui.Press(about, "OK");
            Assert.False(Ui.DialogOpen());
        }

        /// <summary>
        /// Right-clicks the first pane line that holds the text; true when the gather menu opens.
        /// </summary>
        private static bool RightClick(string strText)
        {
            // Calls the mouse-down handler directly, with a right button at a point 2 pixels
            // inside the first character of the text, so that the handler judges the line under
            // that point.
            Ui.Do(() =>
            {
                Point point = Main.textPortOutput.GetPositionFromCharIndex(Main.textPortOutput.Text.IndexOf(strText));
                Main.textPortOutput_MouseDown(Main.textPortOutput, new MouseEventArgs(MouseButtons.Right, 1, point.X + 2, point.Y + 2, 0));
            });
            // Reads whether the menu opened and then closes it, so the next call starts with it
            // hidden.
            bool bOpened = Ui.Get(() => Main.ContextMenuStrip1.Visible);
            Ui.Do(Main.ContextMenuStrip1.Close);
            return bOpened;
        }

        [Fact]
        public void Right_click_offers_the_gather_menu_only_on_a_line_with_a_whole_call_guid()
        {
            // The second line holds only the first eight characters of CallA, which must not count
            // as a call GUID.
            Ui.Send("out,140,Application,transfer CallGUID=" + CallA, "out,140,Application,short CallGUID=0f3c2a9e");
            Ui.SelectPort(140);
            Assert.True(RightClick("transfer"));
            Assert.False(RightClick("short"));
        }

        private static void Gather(int iPort, string strGuid)
        {
            Ui.SelectPort(iPort);
            Assert.True(RightClick(strGuid));
            // Clicked without waiting, because the gather item can open a modal login dialog.
            Ui.Click(Main.GatherCallLogInformationToolStripMenuItem);
        }

        private static void Login(string strLogin, string strPassword)
        {
            // The newest modal dialog must be the root login form, or the cast throws.
            var login = (frmRootLogin)Ui.Dialog();
            Ui.Do(() =>
            {
                login.txtRootLogin.Text = strLogin;
                login.txtRootPassword.Text = strPassword;
            });
            Ui.Press(login, "OK");
        }

        [Fact]
        public void Gather_needs_a_working_root_login_and_Cancel_gathers_nothing()
        {
            // Closes the shared remote file access, and the test then expects a login dialog.
            Ui.Do(GlobalItems.oRemoteFileAccess.Close);
            Ui.Send(CallLine(120, CallA));
            // Removes a folder left by an earlier run, so the last assert shows that Cancel
            // created none.
            string strFolder = Path.Combine(ProgramFolder, "CallData", CallA);
            if (Directory.Exists(strFolder))
            {
                Directory.Delete(strFolder, true);
            }

            Gather(120, CallA);
            // Empty login name, empty password and wrong password each get their own message.
            // After each one, the login dialog is found again for the next try.
            Login("", "connroot-pw");
            Assert.Equal("Invalid login name", Ui.Answer("OK"));
            Login("connroot", "");
            Assert.Equal("Invalid password", Ui.Answer("OK"));
            Login("connroot", "wrong");
            Assert.StartsWith("Invalid login for root access", Ui.Answer("OK"));

            Gather(120, CallA);
            // Cancel closes the login dialog, leaves the main form enabled and gathers nothing.
            Ui.Press(Ui.Dialog(), "Cancel");
            Assert.False(Ui.DialogOpen());
            Assert.True(Ui.Get(() => Main.Enabled));
            Assert.False(Directory.Exists(strFolder));
        }

        [Fact]
        public void Gather_collects_the_call_flow_and_the_server_logs_that_name_the_call()
        {
            Ui.Do(GlobalItems.oRemoteFileAccess.Close);
            string strRecord = Ui.RecordExplorer();
            // Found by its text among the Options items. Each click toggles it: the first below
            // turns debug logging on and the second turns it off.
            ToolStripItem logDebug = Ui.Get(() => Main.mnuOptions.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Log debug output"));
            Ui.Send(CallLine(130, CallA), "out,130,Application,--> conversation Greeting", CallLine(130, CallB));

            Ui.Do(logDebug.PerformClick);
            Gather(130, CallA);
            Login("connroot", "connroot-pw");
            // Answering Yes opens the gathered folder in explorer, which the record confirms
            // below.
            Assert.Equal("Call files gathered - view folder now?", Ui.Answer("Yes"));

            string strFolder = Path.Combine(ProgramFolder, "CallData", CallA);
            // Sorted ordinally so the order does not depend on the file system. The folder holds
            // the grep result list, the call flow, the two server logs the grep named and
            // out_CuCsMgr.txt.
            Assert.Equal(new[] { "FileSearchGREPResults.txt", "RPSMCallFlow.txt", "diag_CuMixer_00000001.uc", "diag_MiuGeneral_00000002.uc", "out_CuCsMgr.txt" },
                Directory.GetFiles(strFolder).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
            string[] flow = File.ReadAllLines(Path.Combine(strFolder, "RPSMCallFlow.txt"));
            Assert.Equal(2, flow.Length);
            Assert.Contains("CallGUID=" + CallA, flow[0]);
            Assert.EndsWith("--> conversation Greeting", flow[1]);
            // The grep results list the remote paths of the logs containing CallA, and the two .uc
            // files above were copied from those paths.
            Assert.Equal(new[] { "/var/opt/calranex/connection/log/diag_CuMixer_00000001.uc", "/var/opt/calranex/connection/log/diag_MiuGeneral_00000002.uc" },
                File.ReadAllLines(Path.Combine(strFolder, "FileSearchGREPResults.txt")).OrderBy(n => n, StringComparer.Ordinal));
            Ui.WaitUntilTrue(() => File.Exists(strRecord));
            Assert.Equal(strFolder, File.ReadAllText(strRecord).Trim());
            // The remote grep command appears in the diagnostic log only because debug logging is
            // on.
            Assert.Contains("remote command: grep -l -r -F -- '" + CallA + "'", DiagLog());

            Ui.Do(logDebug.PerformClick);
            // No login is asked for here, since remote access was not closed after CallA's gather.
            // With debug logging now off, CallB's grep command stays out of the log.
            Gather(130, CallB);
            Assert.Equal("Call files gathered - view folder now?", Ui.Answer("No"));
            Assert.True(File.Exists(Path.Combine(ProgramFolder, "CallData", CallB, "RPSMCallFlow.txt")));
            Assert.DoesNotContain(CallB + "'", DiagLog());
        }
    }
}
