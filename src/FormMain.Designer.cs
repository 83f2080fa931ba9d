namespace UploadinatorInstaller
{
    partial class FormMain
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.buttonInstall = new System.Windows.Forms.Button();
            this.labelLicenseMessage = new System.Windows.Forms.Label();
            this.linkLabelTerms = new System.Windows.Forms.LinkLabel();
            this.linkOptions = new System.Windows.Forms.LinkLabel();
            this.logoControl1 = new LogoControl();
            this.SuspendLayout();
            // 
            // buttonInstall
            // 
            this.buttonInstall.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonInstall.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonInstall.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonInstall.Location = new System.Drawing.Point(167, 158);
            this.buttonInstall.Name = "buttonInstall";
            this.buttonInstall.Size = new System.Drawing.Size(248, 87);
            this.buttonInstall.TabIndex = 0;
            this.buttonInstall.Text = "Install";
            this.buttonInstall.UseVisualStyleBackColor = true;
            this.buttonInstall.Click += new System.EventHandler(this.buttonInstall_Click);
            // 
            // labelLicenseMessage
            // 
            this.labelLicenseMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelLicenseMessage.AutoSize = true;
            this.labelLicenseMessage.BackColor = System.Drawing.Color.Transparent;
            this.labelLicenseMessage.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLicenseMessage.ForeColor = System.Drawing.Color.DarkGray;
            this.labelLicenseMessage.Location = new System.Drawing.Point(12, 448);
            this.labelLicenseMessage.Name = "labelLicenseMessage";
            this.labelLicenseMessage.Size = new System.Drawing.Size(194, 13);
            this.labelLicenseMessage.TabIndex = 4;
            this.labelLicenseMessage.Text = "By clicking \"Install\", you agree to the";
            // 
            // linkLabelTerms
            // 
            this.linkLabelTerms.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkLabelTerms.AutoSize = true;
            this.linkLabelTerms.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelTerms.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabelTerms.LinkColor = System.Drawing.Color.DarkGray;
            this.linkLabelTerms.Location = new System.Drawing.Point(206, 448);
            this.linkLabelTerms.Name = "linkLabelTerms";
            this.linkLabelTerms.Size = new System.Drawing.Size(88, 13);
            this.linkLabelTerms.TabIndex = 5;
            this.linkLabelTerms.TabStop = true;
            this.linkLabelTerms.Text = "Terms of Service";
            this.linkLabelTerms.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelTerms_LinkClicked);
            // 
            // linkOptions
            // 
            this.linkOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.linkOptions.AutoSize = true;
            this.linkOptions.BackColor = System.Drawing.Color.Transparent;
            this.linkOptions.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkOptions.LinkColor = System.Drawing.Color.DarkGray;
            this.linkOptions.Location = new System.Drawing.Point(521, 448);
            this.linkOptions.Name = "linkOptions";
            this.linkOptions.Size = new System.Drawing.Size(49, 13);
            this.linkOptions.TabIndex = 9;
            this.linkOptions.TabStop = true;
            this.linkOptions.Text = "Options";
            this.linkOptions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkOptions_LinkClicked);
            // 
            // logoControl1
            // 
            this.logoControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.logoControl1.BackColor = System.Drawing.Color.Transparent;
            this.logoControl1.Location = new System.Drawing.Point(266, 43);
            this.logoControl1.Name = "logoControl1";
            this.logoControl1.Size = new System.Drawing.Size(51, 36);
            this.logoControl1.TabIndex = 10;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(582, 472);
            this.Color1 = System.Drawing.Color.FromArgb(250, 251, 252);
            this.Color2 = System.Drawing.Color.White;
            this.Controls.Add(this.logoControl1);
            this.Controls.Add(this.linkOptions);
            this.Controls.Add(this.labelLicenseMessage);
            this.Controls.Add(this.linkLabelTerms);
            this.Controls.Add(this.buttonInstall);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormMain";
            this.Text = "BrariVo Installer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonInstall;
        private System.Windows.Forms.Label labelLicenseMessage;
        private System.Windows.Forms.LinkLabel linkLabelTerms;
        private System.Windows.Forms.LinkLabel linkOptions;
        private LogoControl logoControl1;
    }
}
