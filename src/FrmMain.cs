/*
 * Shows live per-port output that arrives over a socket as newline-terminated, comma-separated
 * lines. A background worker receives each line, pushes it onto a synchronized queue and reports
 * progress, so the UI thread drains the queue in ProcessLines and passes each line to
 * ProcessInboundLine. That method parses the port number and record type, appends a timestamped
 * copy to the port's text buffer and updates the port's grid row. When that port is the selected
 * row, it also appends the line to the rich text view through AddLineToLiveOutput. Selecting a row
 * rebuilds the view from that port's buffer, and right-clicking a line with a call GUID lets the
 * user export the call's lines and gather related files from the server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using Calranex.Unity.Connection;
using Calranex.Utility;

namespace Calranex.Unity.Connection.RemotePortStatusMonitor
{

    /// <summary>
    /// Main window with a port grid on the left and the selected port's output on the right; a
    /// static default instance gives a shared reference to it.
    /// </summary>
    public class FrmMain : Form
    {

        //Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // Base disposal runs in finally, so the form's own resources are released even if
            // closing the socket throws.
            try
            {
                // Fonts and socket are released only on an explicit dispose, and only when the
                // designer container exists, which the constructor creates through
                // InitializeComponent.
                if (disposing && components != null)
                {
                    components.Dispose();
                    _MyBoldFont.Dispose();
                    _MyNormalFont.Dispose();
                    RemoteSocket.Close(0);
                    RemoteSocket.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmMain));
            this.BackgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.MenuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.ExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.SelectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.SearchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FindNextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.ClearCurrentPortOutputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ClearAllPortOutputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.PauseAutoScrollingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PauseAllUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.LogAllOutputToAFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ViewLogFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.ViewRawPortOutputdebugToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.EnableDebugOutputDebugToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.HelpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.AboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SplitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gridPorts = new System.Windows.Forms.DataGridView();
            this.PortID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PortName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblError = new System.Windows.Forms.Label();
            this.labelPortName = new System.Windows.Forms.Label();
            this.textPortOutput = new System.Windows.Forms.RichTextBox();
            this.ContextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.GatherCallLogInformationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainer1)).BeginInit();
            this.SplitContainer1.Panel1.SuspendLayout();
            this.SplitContainer1.Panel2.SuspendLayout();
            this.SplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPorts)).BeginInit();
            this.ContextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // BackgroundWorker1
            // 
            this.BackgroundWorker1.WorkerReportsProgress = true;
            this.BackgroundWorker1.WorkerSupportsCancellation = true;
            this.BackgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BackgroundWorker1_DoWork);
            this.BackgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.BackgroundWorker1_ProgressChanged);
            // 
            // MenuStrip1
            // 
            this.MenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuEdit,
            this.mnuOptions,
            this.mnuHelp});
            this.MenuStrip1.Location = new System.Drawing.Point(0, 0);
            this.MenuStrip1.Name = "MenuStrip1";
            this.MenuStrip1.Size = new System.Drawing.Size(1152, 24);
            this.MenuStrip1.TabIndex = 1;
            this.MenuStrip1.Text = "MenuStrip1";
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ExitToolStripMenuItem});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(37, 20);
            this.mnuFile.Text = "File";
            // 
            // ExitToolStripMenuItem
            // 
            this.ExitToolStripMenuItem.Name = "ExitToolStripMenuItem";
            this.ExitToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.ExitToolStripMenuItem.Text = "Exit";
            this.ExitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItem_Click);
            // 
            // mnuEdit
            // 
            this.mnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SelectAllToolStripMenuItem,
            this.CopyToolStripMenuItem,
            this.ToolStripMenuItem2,
            this.SearchToolStripMenuItem,
            this.FindNextToolStripMenuItem,
            this.ToolStripMenuItem3,
            this.ClearCurrentPortOutputToolStripMenuItem,
            this.ClearAllPortOutputToolStripMenuItem});
            this.mnuEdit.Name = "mnuEdit";
            this.mnuEdit.Size = new System.Drawing.Size(39, 20);
            this.mnuEdit.Text = "Edit";
            // 
            // SelectAllToolStripMenuItem
            // 
            this.SelectAllToolStripMenuItem.Name = "SelectAllToolStripMenuItem";
            this.SelectAllToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control;
            this.SelectAllToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.SelectAllToolStripMenuItem.Text = "Select All";
            this.SelectAllToolStripMenuItem.Click += new System.EventHandler(this.SelectAllToolStripMenuItem_Click);
            // 
            // CopyToolStripMenuItem
            // 
            this.CopyToolStripMenuItem.Image = My.Resources.Resources.copy_32;
            this.CopyToolStripMenuItem.Name = "CopyToolStripMenuItem";
            this.CopyToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control;
            this.CopyToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.CopyToolStripMenuItem.Text = "Copy";
            this.CopyToolStripMenuItem.Click += new System.EventHandler(this.CopyToolStripMenuItem_Click);
            // 
            // ToolStripMenuItem2
            // 
            this.ToolStripMenuItem2.Name = "ToolStripMenuItem2";
            this.ToolStripMenuItem2.Size = new System.Drawing.Size(203, 6);
            // 
            // SearchToolStripMenuItem
            // 
            this.SearchToolStripMenuItem.Image = My.Resources.Resources.binoculars_32;
            this.SearchToolStripMenuItem.Name = "SearchToolStripMenuItem";
            this.SearchToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control;
            this.SearchToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.SearchToolStripMenuItem.Text = "Find";
            this.SearchToolStripMenuItem.Click += new System.EventHandler(this.SearchToolStripMenuItem_Click);
            // 
            // FindNextToolStripMenuItem
            // 
            this.FindNextToolStripMenuItem.Enabled = false;
            this.FindNextToolStripMenuItem.Name = "FindNextToolStripMenuItem";
            this.FindNextToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.FindNextToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.FindNextToolStripMenuItem.Text = "Find Next";
            this.FindNextToolStripMenuItem.Click += new System.EventHandler(this.FindNextToolStripMenuItem_Click);
            // 
            // ToolStripMenuItem3
            // 
            this.ToolStripMenuItem3.Name = "ToolStripMenuItem3";
            this.ToolStripMenuItem3.Size = new System.Drawing.Size(203, 6);
            // 
            // ClearCurrentPortOutputToolStripMenuItem
            // 
            this.ClearCurrentPortOutputToolStripMenuItem.Name = "ClearCurrentPortOutputToolStripMenuItem";
            this.ClearCurrentPortOutputToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.ClearCurrentPortOutputToolStripMenuItem.Text = "Clear current port output";
            this.ClearCurrentPortOutputToolStripMenuItem.Click += new System.EventHandler(this.ClearCurrentPortOutputToolStripMenuItem_Click);
            // 
            // ClearAllPortOutputToolStripMenuItem
            // 
            this.ClearAllPortOutputToolStripMenuItem.Name = "ClearAllPortOutputToolStripMenuItem";
            this.ClearAllPortOutputToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.ClearAllPortOutputToolStripMenuItem.Text = "Clear all port output";
            this.ClearAllPortOutputToolStripMenuItem.Click += new System.EventHandler(this.ClearAllPortOutputToolStripMenuItem_Click);
            // 
            // mnuOptions
            // 
            this.mnuOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PauseAutoScrollingToolStripMenuItem,
            this.PauseAllUpdatesToolStripMenuItem,
            this.ToolStripMenuItem5,
            this.LogAllOutputToAFileToolStripMenuItem,
            this.ViewLogFolderToolStripMenuItem,
            this.ToolStripMenuItem6,
            this.ViewRawPortOutputdebugToolStripMenuItem,
            this.toolStripSeparator1,
            this.EnableDebugOutputDebugToolStripMenuItem});
            this.mnuOptions.Name = "mnuOptions";
            this.mnuOptions.Size = new System.Drawing.Size(61, 20);
            this.mnuOptions.Text = "Options";
            // 
            // PauseAutoScrollingToolStripMenuItem
            // 
            this.PauseAutoScrollingToolStripMenuItem.Name = "PauseAutoScrollingToolStripMenuItem";
            this.PauseAutoScrollingToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control;
            this.PauseAutoScrollingToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.PauseAutoScrollingToolStripMenuItem.Text = "Pause auto scrolling";
            this.PauseAutoScrollingToolStripMenuItem.Click += new System.EventHandler(this.PauseAutoScrollingToolStripMenuItem_Click);
            // 
            // PauseAllUpdatesToolStripMenuItem
            // 
            this.PauseAllUpdatesToolStripMenuItem.Name = "PauseAllUpdatesToolStripMenuItem";
            this.PauseAllUpdatesToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.PauseAllUpdatesToolStripMenuItem.Text = "Pause all updates";
            this.PauseAllUpdatesToolStripMenuItem.Click += new System.EventHandler(this.PauseAllUpdatesToolStripMenuItem_Click);
            // 
            // ToolStripMenuItem5
            // 
            this.ToolStripMenuItem5.Name = "ToolStripMenuItem5";
            this.ToolStripMenuItem5.Size = new System.Drawing.Size(227, 6);
            // 
            // LogAllOutputToAFileToolStripMenuItem
            // 
            this.LogAllOutputToAFileToolStripMenuItem.Name = "LogAllOutputToAFileToolStripMenuItem";
            this.LogAllOutputToAFileToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.LogAllOutputToAFileToolStripMenuItem.Text = "Log all output to a file";
            this.LogAllOutputToAFileToolStripMenuItem.Click += new System.EventHandler(this.LogAllOutputToAFileToolStripMenuItem_Click);
            // 
            // ViewLogFolderToolStripMenuItem
            // 
            this.ViewLogFolderToolStripMenuItem.Name = "ViewLogFolderToolStripMenuItem";
            this.ViewLogFolderToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.ViewLogFolderToolStripMenuItem.Text = "View log folder";
            this.ViewLogFolderToolStripMenuItem.Click += new System.EventHandler(this.ViewLogFolderToolStripMenuItem_Click);
            // 
            // ToolStripMenuItem6
            // 
            this.ToolStripMenuItem6.Name = "ToolStripMenuItem6";
            this.ToolStripMenuItem6.Size = new System.Drawing.Size(227, 6);
            // 
            // ViewRawPortOutputdebugToolStripMenuItem
            // 
            this.ViewRawPortOutputdebugToolStripMenuItem.Name = "ViewRawPortOutputdebugToolStripMenuItem";
            this.ViewRawPortOutputdebugToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.ViewRawPortOutputdebugToolStripMenuItem.Text = "View raw port output (debug)";
            this.ViewRawPortOutputdebugToolStripMenuItem.Click += new System.EventHandler(this.ViewRawPortOutputdebugToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(227, 6);
            // 
            // EnableDebugOutputDebugToolStripMenuItem
            // 
            this.EnableDebugOutputDebugToolStripMenuItem.Name = "EnableDebugOutputDebugToolStripMenuItem";
            this.EnableDebugOutputDebugToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.EnableDebugOutputDebugToolStripMenuItem.Text = "Log debug output";
            this.EnableDebugOutputDebugToolStripMenuItem.Click += new System.EventHandler(this.EnableDebugOutputDebugToolStripMenuItem_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HelpToolStripMenuItem1,
            this.ToolStripMenuItem1,
            this.AboutToolStripMenuItem});
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(44, 20);
            this.mnuHelp.Text = "Help";
            // 
            // HelpToolStripMenuItem1
            // 
            this.HelpToolStripMenuItem1.Image = My.Resources.Resources.help_32;
            this.HelpToolStripMenuItem1.Name = "HelpToolStripMenuItem1";
            this.HelpToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.HelpToolStripMenuItem1.Size = new System.Drawing.Size(118, 22);
            this.HelpToolStripMenuItem1.Text = "Help";
            this.HelpToolStripMenuItem1.Click += new System.EventHandler(this.HelpToolStripMenuItem1_Click);
            // 
            // ToolStripMenuItem1
            // 
            this.ToolStripMenuItem1.Name = "ToolStripMenuItem1";
            this.ToolStripMenuItem1.Size = new System.Drawing.Size(115, 6);
            // 
            // AboutToolStripMenuItem
            // 
            this.AboutToolStripMenuItem.Name = "AboutToolStripMenuItem";
            this.AboutToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.AboutToolStripMenuItem.Text = "About";
            this.AboutToolStripMenuItem.Click += new System.EventHandler(this.AboutToolStripMenuItem_Click);
            // 
            // SplitContainer1
            // 
            this.SplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SplitContainer1.Location = new System.Drawing.Point(0, 24);
            this.SplitContainer1.Name = "SplitContainer1";
            // 
            // SplitContainer1.Panel1
            // 
            this.SplitContainer1.Panel1.Controls.Add(this.gridPorts);
            // 
            // SplitContainer1.Panel2
            // 
            this.SplitContainer1.Panel2.Controls.Add(this.lblError);
            this.SplitContainer1.Panel2.Controls.Add(this.labelPortName);
            this.SplitContainer1.Panel2.Controls.Add(this.textPortOutput);
            this.SplitContainer1.Size = new System.Drawing.Size(1152, 567);
            this.SplitContainer1.SplitterDistance = 294;
            this.SplitContainer1.TabIndex = 2;
            // 
            // gridPorts
            // 
            this.gridPorts.AllowUserToAddRows = false;
            this.gridPorts.AllowUserToDeleteRows = false;
            this.gridPorts.AllowUserToResizeColumns = false;
            this.gridPorts.AllowUserToResizeRows = false;
            this.gridPorts.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridPorts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridPorts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PortID,
            this.PortName,
            this.Status});
            this.gridPorts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridPorts.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.gridPorts.Location = new System.Drawing.Point(0, 0);
            this.gridPorts.MultiSelect = false;
            this.gridPorts.Name = "gridPorts";
            this.gridPorts.ReadOnly = true;
            this.gridPorts.RowHeadersVisible = false;
            this.gridPorts.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridPorts.ShowEditingIcon = false;
            this.gridPorts.Size = new System.Drawing.Size(294, 567);
            this.gridPorts.TabIndex = 0;
            this.gridPorts.SelectionChanged += new System.EventHandler(this.GridPorts_SelectionChanged);
            // 
            // PortID
            // 
            this.PortID.HeaderText = "ID";
            this.PortID.Name = "PortID";
            this.PortID.ReadOnly = true;
            this.PortID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.PortID.Visible = false;
            this.PortID.Width = 24;
            // 
            // PortName
            // 
            this.PortName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.PortName.HeaderText = "Port Name";
            this.PortName.Name = "PortName";
            this.PortName.ReadOnly = true;
            this.PortName.Width = 82;
            // 
            // Status
            // 
            this.Status.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Status.HeaderText = "Status";
            this.Status.Name = "Status";
            this.Status.ReadOnly = true;
            this.Status.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // lblError
            // 
            this.lblError.AutoSize = true;
            this.lblError.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblError.ForeColor = System.Drawing.Color.Red;
            this.lblError.Location = new System.Drawing.Point(519, 6);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(0, 16);
            this.lblError.TabIndex = 3;
            // 
            // labelPortName
            // 
            this.labelPortName.AutoSize = true;
            this.labelPortName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPortName.Location = new System.Drawing.Point(3, 6);
            this.labelPortName.Name = "labelPortName";
            this.labelPortName.Size = new System.Drawing.Size(93, 20);
            this.labelPortName.TabIndex = 2;
            this.labelPortName.Text = "Port Name";
            // 
            // textPortOutput
            // 
            this.textPortOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textPortOutput.CausesValidation = false;
            this.textPortOutput.DetectUrls = false;
            this.textPortOutput.HideSelection = false;
            this.textPortOutput.Location = new System.Drawing.Point(3, 29);
            this.textPortOutput.Name = "textPortOutput";
            this.textPortOutput.ReadOnly = true;
            this.textPortOutput.Size = new System.Drawing.Size(848, 535);
            this.textPortOutput.TabIndex = 1;
            this.textPortOutput.Text = "[No call data has arrived]";
            this.textPortOutput.WordWrap = false;
            this.textPortOutput.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textPortOutput_MouseDown);
            // 
            // ContextMenuStrip1
            // 
            this.ContextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.GatherCallLogInformationToolStripMenuItem});
            this.ContextMenuStrip1.Name = "ContextMenuStrip1";
            this.ContextMenuStrip1.ShowImageMargin = false;
            this.ContextMenuStrip1.Size = new System.Drawing.Size(192, 26);
            // 
            // GatherCallLogInformationToolStripMenuItem
            // 
            this.GatherCallLogInformationToolStripMenuItem.Name = "GatherCallLogInformationToolStripMenuItem";
            this.GatherCallLogInformationToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.GatherCallLogInformationToolStripMenuItem.Text = "Gather call log information";
            this.GatherCallLogInformationToolStripMenuItem.Click += new System.EventHandler(this.GatherCallLogInformationToolStripMenuItem_Click);
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1152, 591);
            this.Controls.Add(this.SplitContainer1);
            this.Controls.Add(this.MenuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.MenuStrip1;
            this.Name = "FrmMain";
            this.Text = "Connection Remote Port Status Monitor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.Disposed += new System.EventHandler(this.FrmMain_Disposed);
            this.MenuStrip1.ResumeLayout(false);
            this.MenuStrip1.PerformLayout();
            this.SplitContainer1.Panel1.ResumeLayout(false);
            this.SplitContainer1.Panel2.ResumeLayout(false);
            this.SplitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainer1)).EndInit();
            this.SplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridPorts)).EndInit();
            this.ContextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// These are designer-created controls whose events are wired in InitializeComponent to the
        /// handlers defined further down, so renaming a handler means updating that wiring too.
        /// </summary>
        internal BackgroundWorker BackgroundWorker1;
        internal MenuStrip MenuStrip1;
        internal ToolStripMenuItem mnuFile;
        internal ToolStripMenuItem ExitToolStripMenuItem;
        internal ToolStripMenuItem mnuHelp;
        internal ToolStripMenuItem HelpToolStripMenuItem1;
        internal ToolStripSeparator ToolStripMenuItem1;
        internal ToolStripMenuItem AboutToolStripMenuItem;
        internal SplitContainer SplitContainer1;
        internal Label labelPortName;
        internal RichTextBox textPortOutput;
        internal DataGridView gridPorts;
        internal ToolStripMenuItem mnuOptions;
        internal ToolStripMenuItem mnuEdit;
        internal ToolStripMenuItem SelectAllToolStripMenuItem;
        internal ToolStripMenuItem CopyToolStripMenuItem;
        internal ToolStripSeparator ToolStripMenuItem2;
        internal ToolStripMenuItem SearchToolStripMenuItem;
        internal ToolStripSeparator ToolStripMenuItem3;
        internal ToolStripMenuItem ClearCurrentPortOutputToolStripMenuItem;
        internal ToolStripMenuItem ClearAllPortOutputToolStripMenuItem;
        internal ToolStripMenuItem PauseAutoScrollingToolStripMenuItem;
        internal ToolStripSeparator ToolStripMenuItem5;
        internal ToolStripMenuItem LogAllOutputToAFileToolStripMenuItem;
        internal ToolStripMenuItem ViewLogFolderToolStripMenuItem;
        internal ToolStripSeparator ToolStripMenuItem6;
        internal ToolStripMenuItem ViewRawPortOutputdebugToolStripMenuItem;
        internal ToolStripMenuItem PauseAllUpdatesToolStripMenuItem;
        internal ToolStripMenuItem FindNextToolStripMenuItem;
        internal Label lblError;
        internal ContextMenuStrip ContextMenuStrip1;
        internal ToolStripMenuItem GatherCallLogInformationToolStripMenuItem;
        internal DataGridViewTextBoxColumn PortID;
        internal DataGridViewTextBoxColumn PortName;
        internal DataGridViewTextBoxColumn Status;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem EnableDebugOutputDebugToolStripMenuItem;
        /// <summary>
        /// A single socket serves both the background receive loop and disposal; it is created in
        /// FrmMain_Load and exposed through RemoteSocket.
        /// </summary>
        private Chilkat.Socket _RemoteSocket;


        /// <summary>
        /// Indexed by port number from 1 to _MaxPorts, so the array has _MaxPorts + 1 slots and
        /// slot 0 is never filled; each buffer is created in FrmMain_Load and holds that port's
        /// timestamped lines.
        /// </summary>
        System.Text.StringBuilder[] _PortData = new StringBuilder[_MaxPorts+1 ];
        /// <summary>
        /// Number of ports tracked; FrmMain_Load pre-creates this many hidden grid rows, and
        /// ProcessInboundLine drops any port number outside 1 to this value.
        /// </summary>
        private const int _MaxPorts = 512;
        /// <summary>
        /// Soft character limit for each port buffer and for the output view; once a text exceeds
        /// it, the oldest characters are cut before the next line is added, so sizes can run
        /// slightly above it.
        /// </summary>
        private const int _MaxCharacterBuffer = 10000;

        /// <summary>
        /// Hands lines from the worker thread to the UI thread; the synchronized wrapper lets
        /// Enqueue on the worker and Dequeue in ProcessLines run without extra locking. It starts
        /// with capacity 1000 and growth factor 4.
        /// </summary>
        Queue _PortDataQueue = Queue.Synchronized(new Queue(1000,4F));
        /// <summary>
        /// The bold font marks the first line of each call in the output view and the normal font
        /// marks all other lines; both are released in Dispose.
        /// </summary>
        private System.Drawing.Font _MyBoldFont = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);
        private System.Drawing.Font _MyNormalFont = new Font("Microsoft Sans Serif", 8, FontStyle.Regular);

        /// <summary>
        /// Set to the first FrmMain constructed, or created on demand by Default.
        /// </summary>
        private static FrmMain defaultInstance;

        public FrmMain()
            : base()
        {

            //This call is required by the Windows Form Designer.
            InitializeComponent();

            // Only the first instance becomes the default; later instances leave it unchanged.
            if (defaultInstance == null)
                defaultInstance = this;

        }

        #region DefaultInstance

        /// <summary>
        /// Returns the shared instance, creating one on first use. Only an instance created here
        /// gets the FormClosed hook that clears the reference, so after it closes the next access
        /// builds a new form.
        /// </summary>
        public static FrmMain Default
        {
            get
            {
                if (defaultInstance == null)
                {
                    defaultInstance = new FrmMain();
                    defaultInstance.FormClosed += new FormClosedEventHandler(defaultInstance_FormClosed);
                }

                return defaultInstance;
            }
        }

        private static void defaultInstance_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clearing the field lets the next access to Default create a fresh form instead of
            // returning a closed one.
            defaultInstance = null;
        }

        #endregion
        public Chilkat.Socket RemoteSocket
        {
            get
            {
                return _RemoteSocket;
            }
            set
            {
                _RemoteSocket =value;
            }
        }
        /// <summary>
        /// Disposing, closing and the Exit menu all route to the same application shutdown call.
        /// </summary>
        public void FrmMain_Disposed(object sender, System.EventArgs e)
        {
            GlobalItems.FinalExit( false);
        }

        /// <summary>
        /// Prepares the log, the port buffers and their hidden grid rows, then shows the connection
        /// dialog modally and only afterwards starts the receive worker, so nothing is read from
        /// the socket before that dialog closes.
        /// </summary>
        public void FrmMain_Load(object sender, EventArgs e)
        {

            int j;


            RemoteSocket = new Chilkat.Socket();

            // The log is named with the server text currently in the connection form's combo box.
            Logger.StartLogging("Diag",frmRemoteConnection.Default.cmbServerName.Text, 0); 

            Logger.Log("*****************************************", false, true, false, false, false, false, false);
            Logger.Log("Connection Remote Port Status Monitor, version=" + Application.ProductVersion, false, true, false, false, false, false, false);
            Logger.Log("Remote Connection server=" + frmRemoteConnection.Default.cmbServerName.Text, false, true, false, false, false, false, false);
            Logger.Log("Local Windows account info=" + System.Environment.UserDomainName + "\\" + System.Environment.UserName, false, true, false, false, false, false, false);
            Logger.Log("*****************************************", false, true, false, false, false, false, false);
            Logger.Log("", false, true, false, false, false, false, false);
            Logger.Log("Search for '(error)' or '(warning)' to look for problems", false, true, true, false, false, false, false);
            Logger.Log("", false, true, false, false, false, false, false);

           
            // Row j holds port j + 1, so port 1 is row 0; rows stay hidden until their port first
            // sends data. Each buffer starts with a capacity of 10300, slightly above the
            // 10000-character limit.
            for (j = 0; j<= _MaxPorts-1; j++)
            {
                _PortData[j + 1] = new StringBuilder(10300);

                gridPorts.Rows.Add();
                gridPorts.Rows[j].Visible = false;
                gridPorts.Rows[j].Cells["PortID"].Value = (j + 1).ToString();

            }
           // Starts cleared; FormatFirstLineOutput sets it once a call line has fewer than eight
           // fields, after which ProcessInboundLine uses the port number as the port name.
           _VersionIsCUC2x =false;

            frmRemoteConnection.Default.ShowDialog();
            BackgroundWorker1.RunWorkerAsync();

            // The remote file access object is created after the dialog closes and the worker
            // starts; the call log gathering handler is the code here that uses it.
            GlobalItems.oRemoteFileAccess = new Calranex.Utility.ConnectionFileAccess(null);
            GlobalItems.oRemoteFileAccess.InvokingForm = this;

        }

        /// <summary>
        /// Runs on a thread-pool thread with no exit from its loop: each pass requests one line
        /// ending in a newline, polls until the receive completes, and then either enqueues the
        /// line or handles the failure.
        /// </summary>
        public void BackgroundWorker1_DoWork(System.Object sender, DoWorkEventArgs e)
        {          
            while (true)
            {
                // While a cancellation is pending, the loop only sleeps in one-second steps and
                // reads nothing.
                while (BackgroundWorker1.CancellationPending==true)
                {
                    System.Threading.Thread.Sleep(1000);
                }


                // A false return means the receive could not be started; the error is logged and
                // the loop retries after one second.
                if (RemoteSocket.AsyncReceiveUntilMatch("\n") == false)
                {
                    Logger.Log("(error) reading socket in BackgroundWorkder_DoWork on frmMain:" + RemoteSocket.LastErrorText, true, true, false, false, true, false, false);
                    System.Threading.Thread.Sleep(1000);
                    if (System.Diagnostics.Debugger.IsAttached)
                    { System.Diagnostics.Debugger.Break(); }

                }
                else
                {
                    // Polls every 10 ms until the asynchronous receive finishes.
                    while (RemoteSocket.AsyncReceiveFinished == false)
                    {
                        RemoteSocket.SleepMs(10);
                    }


                    if (RemoteSocket.AsyncReceiveSuccess == false)
                    {
                        // IndexOf returns -1 when the close message is absent, so adding 1 and
                        // testing for a value above zero means the message was found.
                        if (RemoteSocket.AsyncReceiveLog.IndexOf("Connection closed by server") + 1 >0)
                        {
                            MessageBox.Show("Connection refused by remote server - make sure the IP address of the client machine you're running the remote port status monitor on is included in the list on the Connection server that allows for remote connections.  See help for more details");
                            GlobalItems.FinalExit(false);
                        }
                        else
                        {
                            Logger.Log("(error recieving socket data in BackgroundWorker1 on frmMain:" + RemoteSocket.AsyncReceiveLog, true, true, false, false, true, false, false);

                            // Any other receive failure asks the user whether to keep reading; Yes
                            // simply loops on to the next receive.
                            if (MessageBox.Show(null, "Continue trying to read output from Connection server?  Yes continues, No exits application", "Continue?", MessageBoxButtons.YesNo) == DialogResult.No)
                            { 
                                GlobalItems.FinalExit(false);
                            }
                        }
       
                    }
                    else
                    {
                        // The line is enqueued before ReportProgress, so it is already queued when
                        // the UI thread handles the event; the percentage value 1 carries no
                        // meaning here.
                        _PortDataQueue.Enqueue(RemoteSocket.AsyncReceivedString);
                        BackgroundWorker1.ReportProgress(1);
                    }
                }
                
            }
                       

        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started it, here the UI thread from
        /// FrmMain_Load, so the grid and text updates in ProcessLines happen on that thread.
        /// </summary>
        public void BackgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
       
            ProcessLines();

        }

     
        public void ExitToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            GlobalItems.FinalExit(false);

        }


        /// <summary>
        /// Drains every queued line in arrival order. Because each progress event empties the whole
        /// queue, later events raised for lines already handled find it empty and do nothing.
        /// </summary>
        private void ProcessLines()
        {

            // A backlog above 1000 lines only shows a timestamped warning and logs it; no lines
            // are dropped, and TrimToSize just shrinks the storage to the current count.
            if (_PortDataQueue.Count > 1000)
            {
                lblError.Text = System.DateTime.Now.ToString("hh:mm:ss") + ":WARNING - Queue count>1000";
                Logger.Log("(warning) inbound processing queue exceeds 1000 lines.", true, true, false, false, false, false, false);
                _PortDataQueue.TrimToSize();
            }
            while (_PortDataQueue.Count > 0)
          {
                // Dequeue returns an object, so ToString recovers the string the worker enqueued.
                ProcessInboundLine(_PortDataQueue.Dequeue().ToString());
          }
      }

        /// <summary>
        /// Parses one comma-separated line. Field 1 is the port number and field 2 is the record
        /// type. Fields from index 3 onward form the displayed text, and the last field becomes
        /// the status.
        /// </summary>
        private void ProcessInboundLine( string strLocalLine)
        {

 
            // Lines shorter than two characters are ignored entirely, before the raw view, file
            // logging or parsing.
            if (strLocalLine.Length<2)
            {
                return;
            }
 
            // The raw view receives each line unparsed whenever it is open, even while updates are
            // paused.
            if (frmRawView.Default.Visible)
            {
                try {

                    frmRawView.Default.textOutput.AppendText(strLocalLine);

                    // Caps the raw view: past 20000 characters the first 2000 are cut, so a
                    // 20100-character text drops to 18100.
                    if (frmRawView.Default.textOutput.TextLength > 20000)
                    {
                        frmRawView.Default.textOutput.SelectionStart = 0;
                        frmRawView.Default.textOutput.SelectionLength = 2000;
                        frmRawView.Default.textOutput.SelectedText ="";
                    }
                     
                }
                catch (Exception ex)
                {
                    if (System.Diagnostics.Debugger.IsAttached)
                    { System.Diagnostics.Debugger.Break(); }

                    Logger.Log("(error) adding to raw output control in ProcessInboundLine on frmMain:" + ex.Message, true, true, false, false, false, false, false);
                }
            
            }

            string[] strChunks;
            int iPort =0;
            int iGridRow;
            string strText ="";
            string strStatus ="";
            string strPortName="";
            bool bFirstLine = false;
            long i;
  
            // File logging also happens before the pause check, so paused output is still written
            // to the raw log.
            if (LogAllOutputToAFileToolStripMenuItem.Checked)
            {
                GlobalItems.oRawOutputLog.Log(strLocalLine, false, false, false);    
            }

            // Pausing stops all parsing, buffering and grid updates; lines that arrive meanwhile
            // are never shown, not held back.
            if (PauseAllUpdatesToolStripMenuItem.Checked)
            {
                return;
            }

            // Worked example: out,2,Display,conv=SALogin,state=Prompting, splits into six fields,
            // the last one empty because of the trailing comma.
            strChunks = strLocalLine.Split(',');
            // Needs at least three fields (out, port, and type). With fewer there is no record
            // type to route on.
            if (strChunks.Length - 1 < 2)
            {
                strText ="Illegal string (less than 2 chunks)=" + strLocalLine;
                if (System.Diagnostics.Debugger.IsAttached)
                { System.Diagnostics.Debugger.Break(); }
                return;
            }


            // A line whose second field is empty, non-numeric or out of range is dropped without
            // being displayed.
            if (strChunks[1].Length == 0)
            {
                strText ="Empty line (port number missing)=" + strLocalLine;
                return;
            }


            if ( Int32.TryParse(strChunks[1], out iPort )==false)
            {
                strText ="Invalid line (port number invalid)=" + strLocalLine;
                return;
            }

            // Port numbers index _PortData directly, so only 1 to _MaxPorts are valid.
            if (iPort <1 || iPort > _MaxPorts)
            {
                strText ="Invalid iPort value=" + strLocalLine;
                if (System.Diagnostics.Debugger.IsAttached)
                { System.Diagnostics.Debugger.Break(); }
                return;
            }

            if (_VersionIsCUC2x)
            {
                strPortName = iPort.ToString();
            }

            // Finds the grid row by scanning the hidden PortID column rather than assuming that
            // port n sits at row n - 1.
            iGridRow = iGetGridRowForPortID(iPort);


           
            // The record type is captured before strLocalLine is rebuilt below.
            string strFirstChunk = strChunks[2];

            // With the example line, fields 3 to 5 are joined as "conv=SALogin, state=Prompting, ,
            // " and the last two characters are then cut, giving "conv=SALogin, state=Prompting,
            // ". A line with exactly three fields skips the join, so strLocalLine keeps the whole
            // raw line and only loses its last two characters below.
            if (strChunks.Length - 1 > 2)
            {
                strLocalLine = "";


                for (i = 3; i <= strChunks.Length-1; i++)
                {
                    strLocalLine += strChunks[i] + ", ";
                }

            }

            if (strLocalLine.Length > 2)
            {
                strLocalLine = strLocalLine.Substring(0, strLocalLine.Length - 2);
            }
             
            // The status is the trimmed last field, which is empty when the line ends in a comma,
            // as in the example.
            if (strLocalLine.Trim().Length > 0)
            {
                strStatus = strChunks[strChunks.Length - 1].Trim();
            }
         
            // Record types are matched case-insensitively; State, Display and Application lines
            // are shown as joined above with no extra handling.
            switch (strFirstChunk.ToUpper().Trim())
            {
                    
                    // out,1,State,state=ACTIVE,
                    // out,2,Display,conv=SALogin,state=Prompting,
                    // out,1,Application,data=<event cat="CuSa" event="callApplRedirect">
                    
                case "STATE":
                case "DISPLAY":
                case "APPLICATION":
                    break;

                // Marks the first line of a call, which AddLineToLiveOutput uses to reset the
                // indent, switch color and use bold. The joined text is replaced by the formatted
                // summary; that summary is empty for text shorter than eight characters or with
                // fewer than five fields, and an empty result stops processing below.
                case "CALLDATA":
                    //out,1,CallData,new call type=1 origin=4 reason=1 diversion_number= diverting device id=19 diverting device name=19 diverting device display name=19 diverting device type=6 original called number=Root CuSa SA , called device id=25 called device name=25 called device display name=CuSa SA called device type=2 gui_type=1,
                    bFirstLine = true;

                    strLocalLine = FormatFirstLineOutput(strLocalLine);

                    // With more than eleven fields, the port name is taken from the text after
                    // PortDisplayName= in the last field. IndexOf plus 1 gives a 1-based position,
                    // so iPos + 15 is the 0-based index just past the 16-character key: for "x
                    // PortDisplayName=P5", iPos is 3 and the name starts at index 18.
                    if (strChunks.Length - 1 > 10)
                    {

                            strText = strChunks[strChunks.Length - 1];
                            strText = strText.Trim();
                            int iPos = strText.IndexOf("PortDisplayName=", StringComparison.InvariantCultureIgnoreCase) + 1;
                            if (iPos > 0)
                            {
                                strPortName = strText.Substring(iPos + 15).Trim();
                            }

                    }
                   break;  

                case "OUTOFSERVICEREASON":
                    // Out-of-service reason lines are discarded after raw display and file
                    // logging.
                    return;

                case "NAME":
                    // A rename needs a fourth field; it sets the port name and shows a marker line
                    // instead of the record text.
                    if (strChunks.Length - 1 > 2)
                    {
                        strPortName = strChunks[3].Trim();
                        strStatus = "*renamed*";
                        strLocalLine = "*renamed*\r\n";

                    }
                    else
                    {
                        if (System.Diagnostics.Debugger.IsAttached)
                        { System.Diagnostics.Debugger.Break(); }

                    }
                    break;

                // A deletion leaves the name empty here, so the row keeps its previous name, or
                // gets {unknown} if it had none, and shows the deleted marker.
                case "ISDELETED":
                    strStatus = "*deleted*";
                    strPortName = "";
                    strLocalLine = "*Port deleted*\r\n";
                    break;

                default:
                    // Unknown record types are logged but still go on to be stored and displayed
                    // like any other line.
                    Logger.Log("(warning) invalid call type encountered in ProcessInboundLine on frmMain:" + strFirstChunk, true, true, false, false, false, false, false);
                    if (System.Diagnostics.Debugger.IsAttached)
                    { System.Diagnostics.Debugger.Break(); }
                    break;

             }


            
            // Lines left empty after formatting, such as a call line too short to summarize, are
            // neither stored nor shown.
            if (strLocalLine.Trim().Length==0)
            {
                return;
            
            }


            // Prefixes a 12-hour time without AM/PM, for example "02:15:07, conv=SALogin,
            // state=Prompting, ".
            strLocalLine = System.DateTime.Now.ToString("hh:mm:ss") + ", " + strLocalLine;

            // Once the port buffer passes _MaxCharacterBuffer, twice the new line's length is cut
            // from its start before appending, so a 30-character line removes 60 old characters.
            if (_PortData[iPort].Length > _MaxCharacterBuffer)
            {
                _PortData[iPort].Remove(0, strLocalLine.Length*2);            
            }

            _PortData[iPort].Append(strLocalLine);

             // Every stored line updates the status cell and makes the row visible, even when the
             // status is empty.
             gridPorts.Rows[iGridRow].Cells["Status"].Value = strStatus;

             gridPorts.Rows[iGridRow].Visible = true;

          

            // An explicit name wins; otherwise an existing name is kept, and {unknown} fills a
            // blank cell, so GridPorts_SelectionChanged, which skips rows whose name cell is null,
            // can still show the port.
            if (strPortName.Length > 0)
            {
                gridPorts.Rows[iGridRow].Cells["PortName"].Value = strPortName;

            }
            else
            {
                if (gridPorts.Rows[iGridRow].Cells["PortName"].Value == null)
                {
                    gridPorts.Rows[iGridRow].Cells["PortName"].Value = "{unknown}";
                
                }
                else if (gridPorts.Rows[iGridRow].Cells["PortName"].Value.ToString().Length == 0)
                {
                    gridPorts.Rows[iGridRow].Cells["PortName"].Value = "{unknown}";
                }
            
            
            }

            // The first stored line selects its row and rebuilds the view from the buffer, then
            // clears the view, so the check below adds the line only once. If setting CurrentCell
            // already raised the selection event, the direct call stops at its same-row check.
            if (_FirstCall)
            {
                _FirstCall = false;
                
                gridPorts.CurrentCell = gridPorts.Rows[iGridRow].Cells[1];
                GridPorts_SelectionChanged(this, null);
                textPortOutput.Clear();

            } 




            // Only the selected port's lines reach the view; other ports only accumulate lines in
            // their buffers.
            if (iGridRow == _CurrentGridRow)
            {
                AddLineToLiveOutput(strLocalLine, bFirstLine);
            }

        }

        /// <summary>
        /// Returns the index of the grid row whose first cell holds the port number, scanning from
        /// the top. For an out-of-range or unmatched port it shows a message box and returns 0, so
        /// the caller then updates the first row.
        /// </summary>
        private int iGetGridRowForPortID(int iPortID)
        {

            int iRow=0;

            if (iPortID <1 || iPortID> _MaxPorts)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                { System.Diagnostics.Debugger.Break(); }
                MessageBox.Show("Invalid portId passed to iGetGridRowForPortID on frmMain:" + iPortID.ToString());
                return iRow;
            }

            for(int i=0 ;i<=gridPorts.Rows.Count-1;i++)
            {
                int j=0;
                if (Int32.TryParse(gridPorts.Rows[i].Cells[0].Value.ToString(), out j) ==true)
                {
                    if (iPortID == j)
                    {
                        return i;
                        
                    }
                }
            }

            if (System.Diagnostics.Debugger.IsAttached)
            { System.Diagnostics.Debugger.Break(); }
            MessageBox.Show("PortID not found in current grid in iGetGridRowForPortID:" + iPortID.ToString());
            return iRow;


        }

        /// <summary>
        /// Builds the display summary for a call line: "New Call", every field with trailing blanks
        /// removed, then bracketed origin and reason labels and a line break.
        /// </summary>
        private String FormatFirstLineOutput(string strLine)
        {
            string strText = "";
            int i;
            string strOutput;
            string[] strChunks;

            int originPos = 0;
            int reasonPos = 0;

            /*
            out,1,State,New Call,,,Origin=1,Reason=1,,,,,,,,
            out,1,State,New Call,,,ORIGIN=2,Reason=1,,,,,,,,
            out,1,State,New Call,,,ORIGIN=4,Reason=1,,,,,,,,
            out,0,State,New Call,,,ORIGIN=1048576,Reason=1024,,,,,,,,
            out,1,State,New Call,,,,,,,,,,,,

            new format--look at positionals
            <<,1,New Call,,,Origin=1,Reason=64,,,,,,,,[reason=redirect],
            */


            strOutput = "";
            
            // Input that is too short, or that has fewer than five fields, returns an empty
            // string, which makes ProcessInboundLine drop the line.
            if (strLine.Length < 8)
            {
                return strOutput;
            
            }

            strText = "New Call";

            strChunks = strLine.Split(',');
            if (strChunks.Length - 1 < 4)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                { System.Diagnostics.Debugger.Break(); }
                return strOutput;
            }

            // Fewer than eight fields sets the flag; only FrmMain_Load clears it.
            if (strChunks.Length - 1 < 7)
            {
                _VersionIsCUC2x = true;
            }
            
            // c:look at postionals first, which should be right.
            // if correct, put in our text

            for (i = 0; i<= strChunks.Length -1; i++)
            {
                // Each field is appended after a comma, so the summary repeats the whole input
                // after "New Call". When several fields start with Origin= or Reason=, the last
                // one wins; when none does, the position stays 0 and field 0 is tested instead.
                strText = strText + "," + strChunks[i].TrimEnd( );

                if (strChunks[i].Trim().StartsWith("Origin=", StringComparison.CurrentCultureIgnoreCase) == true)
                {
                    originPos = i;
                }
                else if (strChunks[i].Trim().StartsWith("Reason=", StringComparison.CurrentCultureIgnoreCase) ==true)
                {
                    reasonPos = i;
                }
            }
                
                 strText = strText + ",";
                    
                   // Fields are matched after upper-casing and trimming, so " Origin=4" yields
                   // [Origin=External]; any value not listed yields [Origin=Invalid].
                   switch (strChunks[originPos].ToUpper().Trim())
                    {

                        case "ORIGIN=1":
                            strText = strText + "[Origin=Outbound]";
                            break;

                        case "ORIGIN=2":
                            strText = strText + "[Origin=Internal]";
                            break;

                        case "ORIGIN=4":
                            strText = strText + "[Origin=External]";
                            break;

                        case "ORIGIN=16":
                            strText = strText + "[Origin=Unknown]";
                            break;

                        case "ORIGIN=32":
                            strText = strText + "[Origin=Unavailable]";
                            break;


                        default:
                            strText = strText + "[Origin=Invalid]";
                            break;
                    }
                    

        
                strText = strText + ",";
                
                // Reason uses the same matching, so " Reason=64" yields [Reason=Redirect].
                switch (strChunks[reasonPos].ToUpper().Trim())
                    {
                        case "REASON=1":
                            strText = strText + "[Reason=Direct]";
                            break;

                        case "REASON=2":
                            strText = strText + "[Reason=Forward Busy]";
                            break;

                        case "REASON=4":
                            strText = strText + "[Reason=Forward No Answer]";
                            break;

                        case "REASON=8":
                            strText = strText + "[Reason=Forward Unconditional]";
                            break;

                        case "REASON=64":
                            strText = strText + "[Reason=Redirect]";
                            break;

                        case "REASON=1024":
                            strText = strText + "[Reason=Unknown]";
                            break;

                        case "REASON=268435456":
                            strText = strText + "[Reason=Live Record]";
                            break;

                        default:
                            strText = strText + "[Reason=Invalid]";
                            break;

                    }

            
                strOutput = strText + "\r\n";


            return strOutput;
        }



        /// <summary>
        /// Appends one line to the output view with indentation, per-call color and first-line
        /// bolding, and keeps the user's scroll position when auto scrolling is paused. Bulk
        /// callers pass bLockRedraw as false and lock drawing once themselves around all the lines.
        /// </summary>
        private void AddLineToLiveOutput(string strLocalLine, bool bFirstLineOfCall, bool bLockRedraw=true)
        {

            strLocalLine = strLocalLine.TrimStart();

            int iLen;

            int iCurrentPos;
            int iCurrentLength;

            long iCurrentLine;

            string strDateTimeString = "";
      
    
            // If the text before the first comma parses as a date or time, it is split off and put
            // back in front after indenting, so the time stays flush left; only such lines gain a
            // trailing line break here.
            iLen = strLocalLine.IndexOf(",");

            if (iLen >0)
            {
                strDateTimeString = strLocalLine.Substring(0, iLen);
              
                System.DateTime dt;
                if (System.DateTime.TryParse(strDateTimeString, out dt) == false)
                {
                    strDateTimeString ="";


                }
                else
                {
                    strLocalLine = strLocalLine.Remove(0, iLen + 1).Trim();
                }
            }
            


            // A new call resets the indent and flips between color 0 (blue) and 1 (red), so
            // consecutive calls alternate colors.
            if (bFirstLineOfCall)
            {
                _CurrentIndent = 0;
                if (_CurrentColor == 0)
                { _CurrentColor = 1; }
                else
                { _CurrentColor = 0; }

            }
            if (textPortOutput.TextLength == 0)
            {
                _CurrentIndent = 0;
            }


            // The top visible line and the selection are saved before any change, so they can be
            // restored when auto scrolling is paused.
            iCurrentLine = RichTextControlExtensions.lGetTopLine(textPortOutput.Handle);
            iCurrentPos = textPortOutput.SelectionStart;
            iCurrentLength = textPortOutput.SelectionLength;

            // Over _MaxCharacterBuffer, the view's text is reassigned with twice the new line's
            // length removed from its start.
            if (textPortOutput.TextLength > _MaxCharacterBuffer)
            {
                textPortOutput.Text = textPortOutput.Text.Remove(0, strLocalLine.Length*2);
            }


            // iLen is taken after the trim and before the append, so it is the start index of the
            // new text for the coloring selection below.
            iLen = textPortOutput.TextLength;

            // A "<--" line first steps the indent back one level, never below 0, and is printed at
            // the new level; a "-->" line prints at the current level and then indents what
            // follows. At indent 1, a "-->" line gets 8 spaces and later lines get 16.
            if (strLocalLine.StartsWith("<--") == true)
            {

                _CurrentIndent -- ;

                if (_CurrentIndent < 1)
                {
                    _CurrentIndent = 0;
                }
                strLocalLine = "".PadLeft(_CurrentIndent * 8, ' ') + strLocalLine;
            }
            else if (strLocalLine.StartsWith("-->") == true)
            {

                strLocalLine = "".PadLeft(_CurrentIndent * 8, ' ') + strLocalLine;
                _CurrentIndent += 1;
            }
            else
            {
                strLocalLine = "".PadLeft(_CurrentIndent * 8, ' ') + strLocalLine;
            }


            if (strDateTimeString.Length > 0)
            {
                strLocalLine = strDateTimeString + ", " + strLocalLine + "\r\n";
            }
            

           // look for prompt lines and expand them
            string strPlayed;
            string strDateTime;

            // Lines naming a prompt file under this path get a second, timestamped line at the
            // same indent with the prompt's text from PromptTextLookup in brackets.
            if (strLocalLine.IndexOf("Prompt Name - /opt/calranex/connection/share/") +1 >0)
            {
              strPlayed =  PromptTextLookup.strFetchPromptTextFromOutputLine(strLocalLine);

              strPlayed = "Prompt Text -[" + strPlayed + "]";

              strDateTime = System.DateTime.Now.ToString("hh:mm:ss")+ ", ";

              strLocalLine = strLocalLine + strDateTime + "".PadRight(_CurrentIndent*8,' ') + strPlayed + "\r\n";

            }

   

            // Redraw is suspended around the append and formatting, so the intermediate selection
            // is not painted.
            if (bLockRedraw == true)
            {
                RichTextControlExtensions.LockDrawing(textPortOutput.Handle);
            }
            textPortOutput.AppendText(strLocalLine);
            // Selects exactly the appended text, so the color and font set below apply only to it.
            textPortOutput.Select(iLen, strLocalLine.Length);

           

            if (_CurrentColor == 0)
            {
                textPortOutput.SelectionColor = Color.Blue;

            }
            else
            {
                textPortOutput.SelectionColor = Color.Red;
            }

            if (bFirstLineOfCall)
            {
                textPortOutput.SelectionFont = _MyBoldFont;
            }
            else
            {
                textPortOutput.SelectionFont = _MyNormalFont;
            }

            // Collapses the selection, so later appends are not formatted by it.
            textPortOutput.SelectionLength = 0;


            // this is lame, but this method causes TWO scrolling instances, a little less jarring .
            if (PauseAutoScrollingToolStripMenuItem.Checked ==true)
            {
                // When paused, the view scrolls back to the saved top line and restores a
                // selection of two or more characters; a caret or a single-character selection is
                // not restored.
                RichTextControlExtensions.GoToLine(iCurrentLine, textPortOutput.Handle);
                if (iCurrentLength > 1)
                {
                    textPortOutput.SelectionStart =iCurrentPos;
                    textPortOutput.SelectionLength =iCurrentLength;

                }

            }
            else
            {
                // Otherwise the caret moves to the end and the view scrolls to it.
                textPortOutput.SelectionStart = textPortOutput.TextLength;
                textPortOutput.SelectionLength = 0;

                textPortOutput.ScrollToCaret();

            }

            
            if (bLockRedraw == true)
            {
                RichTextControlExtensions.UnlockDrawing(textPortOutput.Handle);
                textPortOutput.Refresh();
            }



        }



        /// <summary>
        /// Rebuilds the view from the selected port's buffer. _CurrentGridRow is updated before the
        /// visibility and name checks, so selecting a hidden or unnamed row still records it
        /// without showing anything, and reselecting the same row does nothing.
        /// </summary>
        public void GridPorts_SelectionChanged(Object sender, EventArgs e)
        {
            if (gridPorts.CurrentRow == null)
            {
                return;

            }

            if (gridPorts.CurrentRow.Index < 0)
            {
                return;
            }

            if (gridPorts.CurrentRow.Index == _CurrentGridRow)
            {
                return;
            }

            _CurrentGridRow = gridPorts.CurrentRow.Index;

            // Reads the port number from the hidden PortID column to index _PortData.
            int i = Convert.ToInt32(gridPorts.CurrentRow.Cells[0].Value);

            if (gridPorts.Rows[gridPorts.CurrentRow.Index].Visible == false)
            {
                return;
            }

            if (gridPorts.Rows[_CurrentGridRow].Cells["PortName"].Value == null)
            {
                return;
            }
            labelPortName.Text = gridPorts.Rows[_CurrentGridRow].Cells["PortName"].Value.ToString();

            this.Cursor = Cursors.WaitCursor;

            RichTextControlExtensions.LockDrawing(textPortOutput.Handle);
            textPortOutput.Clear();
            
          
            string[] strLines;
            string line;

            // Buffer lines are split on '\n', and each trimmed line is re-sent with "\r\n"; lines
            // containing "New Call," are treated as call starts, so colors and bolding come out as
            // they were live.
            strLines = _PortData[i].ToString().Split('\n');

            for (int j = 0; j < strLines.Length; j++)
            {
                line = strLines[j];
                if (line.Trim().IndexOf("New Call,") + 1 > 0)
                {
                    AddLineToLiveOutput(line.Trim() + "\r\n", true, false);
                }
                else
                {
                    AddLineToLiveOutput(line.Trim() + "\r\n", false, false);
                }

            }
            // A rebuilt view starts searches from the top again.
            _CurrentSearchPosition = 0;
            RichTextControlExtensions.UnlockDrawing(textPortOutput.Handle);
            textPortOutput.Refresh();
            this.Cursor = Cursors.Default;

        }



        public void AboutToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            AboutBox.Default.ShowDialog();

        }

        public void HelpToolStripMenuItem1_Click(Object sender, EventArgs e)
        {
            GlobalItems.OpenHelpFile();

        }

        public void SelectAllToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            // Mono's SelectAll selects nothing when the text ends with a line break, as it does here.
            textPortOutput.Select(0, textPortOutput.TextLength);

        }

        public void CopyToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            // Nothing is copied for an empty selection, leaving the clipboard unchanged.
            if (string.IsNullOrEmpty(textPortOutput.SelectedText) == true)
            {
                return;
            }
            Clipboard.Clear();
            Clipboard.SetText(textPortOutput.SelectedText);

        }

        /// <summary>
        /// Clears only the view; the port's buffer is kept and is shown again when the row is
        /// reselected after another row.
        /// </summary>
        public void ClearCurrentPortOutputToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            textPortOutput.Clear();

        }

        /// <summary>
        /// Empties every port buffer from 1 to _MaxPorts and clears the view, but leaves grid rows,
        /// names and statuses as they are.
        /// </summary>
        public void ClearAllPortOutputToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            int i;

            this.Cursor = Cursors.WaitCursor;

            for (i = 1; i <= _MaxPorts; i++)
            {
                _PortData[i].Remove(0, _PortData[i].Length);
            }

            textPortOutput.Text = "";
            this.Cursor = Cursors.Default;
        }

        public void PauseAutoScrollingToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            PauseAutoScrollingToolStripMenuItem.Checked = !PauseAutoScrollingToolStripMenuItem.Checked;
        }

        /// <summary>
        /// Opens the raw view once and keeps it on top; while it is open, ProcessInboundLine copies
        /// each incoming line into it.
        /// </summary>
        public void ViewRawPortOutputdebugToolStripMenuItem_Click(Object sender, EventArgs e)
        {

            if (frmRawView.Default.Visible)
            {
                return;
            }

            frmRawView.Default.Show();
            frmRawView.Default.TopMost = true;
        }

        public void PauseAllUpdatesToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            PauseAllUpdatesToolStripMenuItem.Checked = !PauseAllUpdatesToolStripMenuItem.Checked;
        }


        /// <summary>
        /// Asks for a search string, keeping the previous one as the prompt's value through the ref
        /// parameter, and searches from the start of the view. Find Next is enabled for any
        /// non-empty string, even when no match is found.
        /// </summary>
        public void SearchToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            if (InputBox.Show("Search Text", "Search for:", "", this, ref _CurrentSearchString) != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            if (_CurrentSearchString.Length < 1)
            {
                return;

            }


            FindNextToolStripMenuItem.Enabled = true;
            // The found index is kept so Find Next continues after it; a miss stores -1.
            _CurrentSearchPosition = textPortOutput.Find(_CurrentSearchString, 0, RichTextBoxFinds.None);

            if (_CurrentSearchPosition < 0)
            {
                MessageBox.Show("No matches found for that string");
            }
            else
            {
                // Mono's RichTextBox.Find returns the match without selecting it.
                textPortOutput.Select(_CurrentSearchPosition, _CurrentSearchString.Length);
            }
        }

        /// <summary>
        /// Toggles raw-output file logging; the log object is created once and reused, and
        /// StartLogging is called again on each enable.
        /// </summary>
        public void LogAllOutputToAFileToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {


            LogAllOutputToAFileToolStripMenuItem.Checked =  !LogAllOutputToAFileToolStripMenuItem.Checked;
        

            if (LogAllOutputToAFileToolStripMenuItem.Checked)
            {
                if (GlobalItems.oRawOutputLog==null)
                {
                    GlobalItems.oRawOutputLog = new Calranex.Utility.LoggingEx("");

                }
                GlobalItems.oRawOutputLog.StartLogging("RawPortOutput", frmRemoteConnection.Default.cmbServerName.Text, "TXT",true, null);
        
                MessageBox.Show("Logging output to:" + GlobalItems.oRawOutputLog.CurrentLogFileName);
            }
            else
            {
                GlobalItems.oRawOutputLog.StopLogging();
                MessageBox.Show("Logging stopped");
            }

        }

        public void ViewLogFolderToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            

            // Opens the logs folder under the application directory, with backslashes turned into
            // the platform separator.
            try
            {
                // Mono reads a backslash in process arguments as an escape character.
                System.Diagnostics.Process.Start("explorer.exe", (AppDomain.CurrentDomain.BaseDirectory + "logs\\").Replace('\\', System.IO.Path.DirectorySeparatorChar));
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not open log folder at:" + AppDomain.CurrentDomain.BaseDirectory + "logs\\" + "\r\nError=" + ex.Message);
            }
        }



        /// <summary>
        /// Right-click handler that takes the call GUID from the clicked line and, if one is found,
        /// shows the gather menu at the pointer. The GUID and line index are kept for the menu
        /// handler; the GUID is cleared on every mouse down, so any click without a GUID leaves it
        /// empty.
        /// </summary>
        public void textPortOutput_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int iChar;
            string strLine;

            int iPos;

            Point point = new Point();

            _CallGUIDString = "";
            if (e == null)
                return;


            if (e.Button != System.Windows.Forms.MouseButtons.Right)
                return;

            // Converts the click point to a character index and then to a line index into the
            // view's Lines array.
            iChar = textPortOutput.GetCharIndexFromPosition(new Point(e.X, e.Y));
            _GUIDLine = textPortOutput.GetLineFromCharIndex(iChar);

            strLine = textPortOutput.Lines[_GUIDLine];

            // The match is 1-based. " CallGuid=" is 10 characters, so the GUID starts at 0-based
            // index iPos + 9. The length test requires 32 characters after it.
            iPos = strLine.IndexOf(" CallGuid=", 0, strLine.Length, StringComparison.InvariantCultureIgnoreCase) + 1;

            if (iPos > 0)
            {
                if (strLine.Length >= iPos + 9 + 32)
                {
                    _CallGUIDString = strLine.Substring(iPos + 10 - 1, 32).Trim();

                    point = textPortOutput.PointToClient(System.Windows.Forms.Cursor.Position);
                    ContextMenuStrip1.Show(textPortOutput, point);
                }
                else
                {

                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        System.Diagnostics.Debugger.Break();
                    }
                }

            }
         

        }


        /// <summary>
        /// Set by FormatFirstLineOutput when a call line has fewer than eight fields; only
        /// FrmMain_Load clears it.
        /// </summary>
        private bool _VersionIsCUC2x = false;
        private string _CallGUIDString;
        /// <summary>
        /// Index of the right-clicked line; OutputCallFlowDataToFile starts writing from it.
        /// </summary>
        private long _GUIDLine;
        private string _CurrentSearchString;
        /// <summary>
        /// Start index of the last search match, or -1 after a miss.
        /// </summary>
        private int _CurrentSearchPosition;
        /// <summary>
        /// Current nesting level in the output view; each level is 8 spaces.
        /// </summary>
        private int _CurrentIndent;
        private int _CurrentColor;
        /// <summary>
        /// -1 means no row is selected yet, so the first selection never matches it and always
        /// rebuilds; ProcessInboundLine compares against it to decide which lines go to the view.
        /// </summary>
        private int _CurrentGridRow = -1;
        /// <summary>
        /// Cleared when the first line is stored, after that line's row has been selected
        /// automatically.
        /// </summary>
        private bool _FirstCall = true;

        /// <summary>
        /// Gathers data for the right-clicked call. It logs in for remote file access if needed,
        /// writes the call's lines from the view and copies a server log if one exists. It then
        /// runs the call file search into a folder named after the GUID and offers to open that
        /// folder when the search reports success.
        /// </summary>
        public void GatherCallLogInformationToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {

            if ( GlobalItems.oRemoteFileAccess.Connected == false)
            {


                // The login dialog is modal; Cancel ends the handler before any file work.
                frmRootLogin.Default.ShowDialog();
                // Mono leaves this form disabled when a modal dialog ends by hiding, as this one does.
                Enabled = true;

                if (frmRootLogin.Default.CancelHit == true)
                {
                    return;
                }


                if (GlobalItems.oRemoteFileAccess.AttachToConnectionServer(frmRemoteConnection.Default.cmbServerName.Text, frmRootLogin.Default.LoginName, frmRootLogin.Default.Password) ==false)
                {
                    MessageBox.Show("Invalid login for root access - make sure you have an account configured with root access rights on this server.");
                    return;
                }
          }

                // The GUID check comes after login, so a click without a GUID still asks for
                // credentials first.
                if (_CallGUIDString.Length<1)
                {
                    MessageBox.Show("No valid call GUID found for that call");
                    if ( System.Diagnostics.Debugger.IsAttached)
                    {
                        System.Diagnostics.Debugger.Break();
                    }
                    return;
                }

                // Each call gets its own folder under CallData in the application directory, named
                // by the 32-character GUID.
                string strDir = AppDomain.CurrentDomain.BaseDirectory + "CallData\\" + _CallGUIDString;

                Calranex.Utility.Logger.CreateTempFolder(strDir, true);

                OutputCallFlowDataToFile(strDir + "\\RPSMCallFlow.txt");

                if ( GlobalItems.oRemoteFileAccess.RemoteFileExists("/var/opt/calranex/connection/log/out_CuCsMgr.txt")==true)
                {
                    GlobalItems.oRemoteFileAccess.CopyRemoteFileToLocal("/var/opt/calranex/connection/log/out_CuCsMgr.txt" ,strDir + "\\out_CuCsMgr.txt", true);
                }
  
                if (GlobalItems.oRemoteFileAccess.GetAllCallRelatedFiles_Background(_CallGUIDString, strDir + "\\FileSearchGREPResults.txt", strDir) == true)
                {
                    if (MessageBox.Show(this, "Call files gathered - view folder now?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // Mono reads a backslash in process arguments as an escape character.
                        System.Diagnostics.Process.Start("explorer.exe", strDir.Replace('\\', System.IO.Path.DirectorySeparatorChar));
                    }
                }

            
        }


        /// <summary>
        /// Writes the call's lines to a new file: starting at the right-clicked line, it copies
        /// each trimmed line until the next line containing " CallGUID=" or the end of the view.
        /// This match is case-sensitive, while the right-click search is not.
        /// </summary>
        private void OutputCallFlowDataToFile(string strFileName)
        {

            // A file name or GUID shorter than three characters writes nothing.
            if (strFileName.Length < 3)
            {

                if (System.Diagnostics.Debugger.IsAttached)
                {
                    System.Diagnostics.Debugger.Break();

                }
                return;
            }

            if (_CallGUIDString.Length < 3)
            {

                if (System.Diagnostics.Debugger.IsAttached)
                {
                    System.Diagnostics.Debugger.Break();

                }
                return;
            }


            bool bStartWrite;

            // An existing file is deleted first; if that fails, the error is logged and nothing is
            // written.
            if (System.IO.File.Exists(strFileName))
            {
                try
                {
                    System.IO.File.Delete(strFileName);
                }
                catch (Exception ex)
                {
                    Logger.Log("(error) error deleting conflicting file:" + strFileName + " in OutputCallFlowDatatoFile on frmMain:" + ex.Message, true, true, false, false, false, false, false);
                    return;
                }
            }

            long i;
            string strLine;

            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(strFileName, false))
            {
                i = _GUIDLine;

                // The first line is always written even though it holds the GUID; the stop check
                // applies only from the second line on.
                bStartWrite = false;
                while (i >-1)
                {
                    if (i >= textPortOutput.Lines.Length)
                    {
                        break;
                    }

                    strLine = textPortOutput.Lines[i];

                    if (bStartWrite == true)
                    {
                        long iPos =   strLine.IndexOf(" CallGUID=") + 1;
                        if (iPos >0)
                        {
                            break;
                        }
                    }
                    else
                    {
                        bStartWrite = true;
                    }

                    sw.WriteLine(strLine.Trim());
                    i++;

                }
            }

        }

        /// <summary>
        /// Toggles debug logging through Logger.DebugMode.
        /// </summary>
        private void EnableDebugOutputDebugToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EnableDebugOutputDebugToolStripMenuItem.Checked = !EnableDebugOutputDebugToolStripMenuItem.Checked;
            Logger.DebugMode = EnableDebugOutputDebugToolStripMenuItem.Checked;

        }

        /// <summary>
        /// Continues the search from one past the last match. At or past the end the position
        /// resets to 0, so the search restarts at index 1; after a miss it is -1, so the next press
        /// searches from index 0.
        /// </summary>
        private void FindNextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_CurrentSearchString.Length <1)
            {
                FindNextToolStripMenuItem.Enabled = false;
                return;

            }

            if (_CurrentSearchPosition >= textPortOutput.TextLength)
            {
                _CurrentSearchPosition = 0;
            }

            _CurrentSearchPosition = textPortOutput.Find(_CurrentSearchString, _CurrentSearchPosition + 1, RichTextBoxFinds.None);
            if (_CurrentSearchPosition >= 0)
            {
                textPortOutput.Select(_CurrentSearchPosition, _CurrentSearchString.Length);
            }

        }

        /// <summary>
        /// Closing the window shuts the whole application down through the same exit call.
        /// </summary>
        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            GlobalItems.FinalExit(false);

        }
    }
}
