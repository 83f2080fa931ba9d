namespace UploadinatorInstaller
{
    partial class FormOptions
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
            this.label1 = new System.Windows.Forms.Label();
            this.buttonChangePath = new System.Windows.Forms.Button();
            this.textBoxPath = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxDesktopShortcut = new System.Windows.Forms.CheckBox();
            this.checkBoxStartMenuShortcut = new System.Windows.Forms.CheckBox();
            this.checkBoxQuickLaunchShortcut = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxInstallType = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 51);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Install Path";
            // 
            // buttonChangePath
            // 
            this.buttonChangePath.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonChangePath.Location = new System.Drawing.Point(426, 47);
            this.buttonChangePath.Name = "buttonChangePath";
            this.buttonChangePath.Size = new System.Drawing.Size(118, 23);
            this.buttonChangePath.TabIndex = 1;
            this.buttonChangePath.Text = "Change";
            this.buttonChangePath.UseVisualStyleBackColor = true;
            this.buttonChangePath.Click += new System.EventHandler(this.buttonChangePath_Click);
            // 
            // textBoxPath
            // 
            this.textBoxPath.Location = new System.Drawing.Point(156, 47);
            this.textBoxPath.Name = "textBoxPath";
            this.textBoxPath.Size = new System.Drawing.Size(264, 23);
            this.textBoxPath.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(15, 86);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(529, 1);
            this.panel1.TabIndex = 9;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 107);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 15);
            this.label2.TabIndex = 10;
            this.label2.Text = "Shortcuts";
            // 
            // checkBoxDesktopShortcut
            // 
            this.checkBoxDesktopShortcut.AutoSize = true;
            this.checkBoxDesktopShortcut.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxDesktopShortcut.Location = new System.Drawing.Point(156, 106);
            this.checkBoxDesktopShortcut.Name = "checkBoxDesktopShortcut";
            this.checkBoxDesktopShortcut.Size = new System.Drawing.Size(92, 20);
            this.checkBoxDesktopShortcut.TabIndex = 11;
            this.checkBoxDesktopShortcut.Text = "on Desktop";
            this.checkBoxDesktopShortcut.UseVisualStyleBackColor = true;
            // 
            // checkBoxStartMenuShortcut
            // 
            this.checkBoxStartMenuShortcut.AutoSize = true;
            this.checkBoxStartMenuShortcut.Checked = true;
            this.checkBoxStartMenuShortcut.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxStartMenuShortcut.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxStartMenuShortcut.Location = new System.Drawing.Point(156, 131);
            this.checkBoxStartMenuShortcut.Name = "checkBoxStartMenuShortcut";
            this.checkBoxStartMenuShortcut.Size = new System.Drawing.Size(103, 20);
            this.checkBoxStartMenuShortcut.TabIndex = 12;
            this.checkBoxStartMenuShortcut.Text = "in Start menu";
            this.checkBoxStartMenuShortcut.UseVisualStyleBackColor = true;
            // 
            // checkBoxQuickLaunchShortcut
            // 
            this.checkBoxQuickLaunchShortcut.AutoSize = true;
            this.checkBoxQuickLaunchShortcut.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxQuickLaunchShortcut.Location = new System.Drawing.Point(156, 156);
            this.checkBoxQuickLaunchShortcut.Name = "checkBoxQuickLaunchShortcut";
            this.checkBoxQuickLaunchShortcut.Size = new System.Drawing.Size(142, 20);
            this.checkBoxQuickLaunchShortcut.TabIndex = 13;
            this.checkBoxQuickLaunchShortcut.Text = "on Quick Launch bar";
            this.checkBoxQuickLaunchShortcut.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 15);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 15);
            this.label3.TabIndex = 14;
            this.label3.Text = "Install for";
            // 
            // comboBoxInstallType
            // 
            this.comboBoxInstallType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInstallType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.comboBoxInstallType.FormattingEnabled = true;
            this.comboBoxInstallType.Location = new System.Drawing.Point(156, 12);
            this.comboBoxInstallType.Name = "comboBoxInstallType";
            this.comboBoxInstallType.Size = new System.Drawing.Size(264, 23);
            this.comboBoxInstallType.TabIndex = 15;
            // 
            // FormOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(556, 222);
            this.Controls.Add(this.comboBoxInstallType);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.checkBoxQuickLaunchShortcut);
            this.Controls.Add(this.checkBoxStartMenuShortcut);
            this.Controls.Add(this.checkBoxDesktopShortcut);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.textBoxPath);
            this.Controls.Add(this.buttonChangePath);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOptions";
            this.Text = "Options";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonChangePath;
        public System.Windows.Forms.TextBox textBoxPath;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.CheckBox checkBoxDesktopShortcut;
        public System.Windows.Forms.CheckBox checkBoxStartMenuShortcut;
        public System.Windows.Forms.CheckBox checkBoxQuickLaunchShortcut;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.ComboBox comboBoxInstallType;
    }
}
