namespace nortafen
{
    partial class Main
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.btnInstall = new System.Windows.Forms.Button();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.stripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.stripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.txtRegisterFile = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtInstallLog = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtOrgName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtCRMServer = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtDomain = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.btnSelectRegister = new System.Windows.Forms.Button();
            this.btnSelectLogFile = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnInstall
            // 
            this.btnInstall.AccessibleDescription = null;
            this.btnInstall.AccessibleName = null;
            resources.ApplyResources(this.btnInstall, "btnInstall");
            this.btnInstall.BackgroundImage = null;
            this.btnInstall.Font = null;
            this.btnInstall.Name = "btnInstall";
            this.toolTip1.SetToolTip(this.btnInstall, resources.GetString("btnInstall.ToolTip"));
            this.btnInstall.UseVisualStyleBackColor = true;
            this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.AccessibleDescription = null;
            this.statusStrip.AccessibleName = null;
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.BackgroundImage = null;
            this.statusStrip.Font = null;
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stripProgressBar,
            this.stripStatusLabel});
            this.statusStrip.Name = "statusStrip";
            this.toolTip1.SetToolTip(this.statusStrip, resources.GetString("statusStrip.ToolTip"));
            // 
            // stripProgressBar
            // 
            this.stripProgressBar.AccessibleDescription = null;
            this.stripProgressBar.AccessibleName = null;
            resources.ApplyResources(this.stripProgressBar, "stripProgressBar");
            this.stripProgressBar.Name = "stripProgressBar";
            // 
            // stripStatusLabel
            // 
            this.stripStatusLabel.AccessibleDescription = null;
            this.stripStatusLabel.AccessibleName = null;
            resources.ApplyResources(this.stripStatusLabel, "stripStatusLabel");
            this.stripStatusLabel.BackgroundImage = null;
            this.stripStatusLabel.Name = "stripStatusLabel";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            // 
            // txtRegisterFile
            // 
            this.txtRegisterFile.AccessibleDescription = null;
            this.txtRegisterFile.AccessibleName = null;
            resources.ApplyResources(this.txtRegisterFile, "txtRegisterFile");
            this.txtRegisterFile.BackgroundImage = null;
            this.txtRegisterFile.Font = null;
            this.txtRegisterFile.Name = "txtRegisterFile";
            this.toolTip1.SetToolTip(this.txtRegisterFile, resources.GetString("txtRegisterFile.ToolTip"));
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            this.toolTip1.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // txtInstallLog
            // 
            this.txtInstallLog.AccessibleDescription = null;
            this.txtInstallLog.AccessibleName = null;
            resources.ApplyResources(this.txtInstallLog, "txtInstallLog");
            this.txtInstallLog.BackgroundImage = null;
            this.txtInstallLog.Font = null;
            this.txtInstallLog.Name = "txtInstallLog";
            this.toolTip1.SetToolTip(this.txtInstallLog, resources.GetString("txtInstallLog.ToolTip"));
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            this.toolTip1.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Font = null;
            this.label4.Name = "label4";
            this.toolTip1.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
            // 
            // txtOrgName
            // 
            this.txtOrgName.AccessibleDescription = null;
            this.txtOrgName.AccessibleName = null;
            resources.ApplyResources(this.txtOrgName, "txtOrgName");
            this.txtOrgName.BackgroundImage = null;
            this.txtOrgName.Font = null;
            this.txtOrgName.Name = "txtOrgName";
            this.toolTip1.SetToolTip(this.txtOrgName, resources.GetString("txtOrgName.ToolTip"));
            // 
            // label5
            // 
            this.label5.AccessibleDescription = null;
            this.label5.AccessibleName = null;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Font = null;
            this.label5.Name = "label5";
            this.toolTip1.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
            // 
            // txtCRMServer
            // 
            this.txtCRMServer.AccessibleDescription = null;
            this.txtCRMServer.AccessibleName = null;
            resources.ApplyResources(this.txtCRMServer, "txtCRMServer");
            this.txtCRMServer.BackgroundImage = null;
            this.txtCRMServer.Font = null;
            this.txtCRMServer.Name = "txtCRMServer";
            this.toolTip1.SetToolTip(this.txtCRMServer, resources.GetString("txtCRMServer.ToolTip"));
            // 
            // label6
            // 
            this.label6.AccessibleDescription = null;
            this.label6.AccessibleName = null;
            resources.ApplyResources(this.label6, "label6");
            this.label6.Font = null;
            this.label6.Name = "label6";
            this.toolTip1.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // txtDomain
            // 
            this.txtDomain.AccessibleDescription = null;
            this.txtDomain.AccessibleName = null;
            resources.ApplyResources(this.txtDomain, "txtDomain");
            this.txtDomain.BackgroundImage = null;
            this.txtDomain.Font = null;
            this.txtDomain.Name = "txtDomain";
            this.toolTip1.SetToolTip(this.txtDomain, resources.GetString("txtDomain.ToolTip"));
            // 
            // label7
            // 
            this.label7.AccessibleDescription = null;
            this.label7.AccessibleName = null;
            resources.ApplyResources(this.label7, "label7");
            this.label7.Font = null;
            this.label7.Name = "label7";
            this.toolTip1.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
            // 
            // txtUserName
            // 
            this.txtUserName.AccessibleDescription = null;
            this.txtUserName.AccessibleName = null;
            resources.ApplyResources(this.txtUserName, "txtUserName");
            this.txtUserName.BackgroundImage = null;
            this.txtUserName.Font = null;
            this.txtUserName.Name = "txtUserName";
            this.toolTip1.SetToolTip(this.txtUserName, resources.GetString("txtUserName.ToolTip"));
            // 
            // label8
            // 
            this.label8.AccessibleDescription = null;
            this.label8.AccessibleName = null;
            resources.ApplyResources(this.label8, "label8");
            this.label8.Font = null;
            this.label8.Name = "label8";
            this.toolTip1.SetToolTip(this.label8, resources.GetString("label8.ToolTip"));
            // 
            // txtPassword
            // 
            this.txtPassword.AccessibleDescription = null;
            this.txtPassword.AccessibleName = null;
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.BackgroundImage = null;
            this.txtPassword.Font = null;
            this.txtPassword.Name = "txtPassword";
            this.toolTip1.SetToolTip(this.txtPassword, resources.GetString("txtPassword.ToolTip"));
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // label9
            // 
            this.label9.AccessibleDescription = null;
            this.label9.AccessibleName = null;
            resources.ApplyResources(this.label9, "label9");
            this.label9.Font = null;
            this.label9.Name = "label9";
            this.toolTip1.SetToolTip(this.label9, resources.GetString("label9.ToolTip"));
            // 
            // label10
            // 
            this.label10.AccessibleDescription = null;
            this.label10.AccessibleName = null;
            resources.ApplyResources(this.label10, "label10");
            this.label10.Font = null;
            this.label10.Name = "label10";
            this.toolTip1.SetToolTip(this.label10, resources.GetString("label10.ToolTip"));
            // 
            // btnSelectRegister
            // 
            this.btnSelectRegister.AccessibleDescription = null;
            this.btnSelectRegister.AccessibleName = null;
            resources.ApplyResources(this.btnSelectRegister, "btnSelectRegister");
            this.btnSelectRegister.BackgroundImage = null;
            this.btnSelectRegister.Name = "btnSelectRegister";
            this.toolTip1.SetToolTip(this.btnSelectRegister, resources.GetString("btnSelectRegister.ToolTip"));
            this.btnSelectRegister.UseVisualStyleBackColor = true;
            this.btnSelectRegister.Click += new System.EventHandler(this.btnSelectRegister_Click);
            // 
            // btnSelectLogFile
            // 
            this.btnSelectLogFile.AccessibleDescription = null;
            this.btnSelectLogFile.AccessibleName = null;
            resources.ApplyResources(this.btnSelectLogFile, "btnSelectLogFile");
            this.btnSelectLogFile.BackgroundImage = null;
            this.btnSelectLogFile.Font = null;
            this.btnSelectLogFile.Name = "btnSelectLogFile";
            this.toolTip1.SetToolTip(this.btnSelectLogFile, resources.GetString("btnSelectLogFile.ToolTip"));
            this.btnSelectLogFile.UseVisualStyleBackColor = true;
            this.btnSelectLogFile.Click += new System.EventHandler(this.btnSelectLogFile_Click);
            // 
            // Main
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.btnSelectLogFile);
            this.Controls.Add(this.btnSelectRegister);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtDomain);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtCRMServer);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtOrgName);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtInstallLog);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtRegisterFile);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.btnInstall);
            this.Font = null;
            this.Name = "Main";
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.Main_Load);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnInstall;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripProgressBar stripProgressBar;
        private System.Windows.Forms.ToolStripStatusLabel stripStatusLabel;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.TextBox txtRegisterFile;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtInstallLog;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtOrgName;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtCRMServer;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtDomain;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button btnSelectRegister;
        private System.Windows.Forms.Button btnSelectLogFile;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
