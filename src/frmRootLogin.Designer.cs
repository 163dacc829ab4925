using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Calranex.Unity.Connection.RemotePortStatusMonitor.My;

namespace Calranex.Unity.Connection.RemotePortStatusMonitor
{
    public partial class frmRootLogin : Form
    {
        internal Button buttonHelp;
        internal Button buttonCancel;
        internal Button buttonOK;
        internal Label lblWarning;
        internal Label lblLogin;
        internal Label lbPassword;
        internal TextBox txtRootLogin;
        internal TextBox txtRootPassword;

        [DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRootLogin));
            buttonHelp = new Button();
            buttonCancel = new Button();
            buttonOK = new Button();
            lblWarning = new Label();
            lblLogin = new Label();
            lbPassword = new Label();
            txtRootLogin = new TextBox();
            txtRootPassword = new TextBox();
            SuspendLayout();
            //
            //buttonHelp
            //
            buttonHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonHelp.Image = My.Resources.Resources.help_32;
            buttonHelp.ImageAlign = ContentAlignment.MiddleRight;
            buttonHelp.Location = new System.Drawing.Point(12, 160);
            buttonHelp.Name = "buttonHelp";
            buttonHelp.Size = new System.Drawing.Size(100, 34);
            buttonHelp.TabIndex = 4;
            buttonHelp.Text = "&Help  ";
            buttonHelp.UseVisualStyleBackColor = true;
            buttonHelp.Click += new EventHandler(buttonHelp_Click);
            //
            //buttonCancel
            //
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buttonCancel.Image = My.Resources.Resources.cancel_32;
            buttonCancel.ImageAlign = ContentAlignment.MiddleRight;
            buttonCancel.Location = new System.Drawing.Point(316, 160);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(100, 34);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "&Cancel   ";
            buttonCancel.Click += new EventHandler(buttonCancel_Click);
            //
            //buttonOK
            //
            buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOK.Image = My.Resources.Resources.ok_32;
            buttonOK.ImageAlign = ContentAlignment.MiddleRight;
            buttonOK.Location = new System.Drawing.Point(210, 160);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new System.Drawing.Size(100, 34);
            buttonOK.TabIndex = 2;
            buttonOK.Text = "&OK";
            buttonOK.Click += new EventHandler(buttonOK_Click);
            //
            //lblWarning
            //
            lblWarning.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblWarning.Location = new System.Drawing.Point(12, 9);
            lblWarning.Name = "lblWarning";
            lblWarning.Size = new System.Drawing.Size(404, 64);
            lblWarning.TabIndex = 5;
            lblWarning.Text = resources.GetString("lblWarning.Text");
            //
            //lblLogin
            //
            lblLogin.AutoSize = true;
            lblLogin.Location = new System.Drawing.Point(41, 83);
            lblLogin.Name = "lblLogin";
            lblLogin.Size = new System.Drawing.Size(36, 13);
            lblLogin.TabIndex = 6;
            lblLogin.Text = "Login:";
            //
            //lbPassword
            //
            lbPassword.AutoSize = true;
            lbPassword.Location = new System.Drawing.Point(21, 112);
            lbPassword.Name = "lbPassword";
            lbPassword.Size = new System.Drawing.Size(56, 13);
            lbPassword.TabIndex = 7;
            lbPassword.Text = "Password:";
            //
            //txtRootLogin
            //
            txtRootLogin.Location = new System.Drawing.Point(83, 80);
            txtRootLogin.Name = "txtRootLogin";
            txtRootLogin.Size = new System.Drawing.Size(333, 20);
            txtRootLogin.TabIndex = 0;
            //
            //txtRootPassword
            //
            txtRootPassword.Location = new System.Drawing.Point(83, 109);
            txtRootPassword.Name = "txtRootPassword";
            txtRootPassword.PasswordChar = '*';
            txtRootPassword.Size = new System.Drawing.Size(333, 20);
            txtRootPassword.TabIndex = 1;
            //
            //frmRootLogin
            //
            AcceptButton = buttonOK;
            AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(428, 206);
            ControlBox = false;
            Controls.Add(txtRootPassword);
            Controls.Add(txtRootLogin);
            Controls.Add(lbPassword);
            Controls.Add(lblLogin);
            Controls.Add(lblWarning);
            Controls.Add(buttonHelp);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmRootLogin";
            Text = "Root Login";
            TopMost = true;
            FormClosing += new FormClosingEventHandler(frmRootLogin_FormClosing);
            ResumeLayout(false);
            PerformLayout();
        }

        private System.ComponentModel.Container components = null;

        public frmRootLogin()
        {
            InitializeComponent();

            if (defaultInstance == null)
                defaultInstance = this;
        }

        private static frmRootLogin defaultInstance;

        public static frmRootLogin Default
        {
            get
            {
                if (defaultInstance == null)
                {
                    defaultInstance = new frmRootLogin();
                    defaultInstance.FormClosed += defaultInstance_FormClosed;
                }

                return defaultInstance;
            }
        }

        private static void defaultInstance_FormClosed(object sender, FormClosedEventArgs e)
        {
            defaultInstance = null;
        }
    }
}
