namespace DV_Works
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
            this.components = new System.ComponentModel.Container();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.picEmblem = new System.Windows.Forms.PictureBox();
            this.picTitle = new System.Windows.Forms.PictureBox();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.btnSettings = new System.Windows.Forms.Button();
            this.grpConnect = new System.Windows.Forms.GroupBox();
            this.lblModel = new System.Windows.Forms.Label();
            this.cbModel = new System.Windows.Forms.ComboBox();
            this.lblMode = new System.Windows.Forms.Label();
            this.cbMode = new System.Windows.Forms.ComboBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.cbPort = new System.Windows.Forms.ComboBox();
            this.btnConnect = new System.Windows.Forms.Button();
            this.btnDisconnect = new System.Windows.Forms.Button();
            this.picModel = new System.Windows.Forms.PictureBox();
            this.grpCurrent = new System.Windows.Forms.GroupBox();
            this.picViscosity = new System.Windows.Forms.PictureBox();
            this.lblViscosityTitle = new System.Windows.Forms.Label();
            this.lblViscosity = new System.Windows.Forms.Label();
            this.picTemperature = new System.Windows.Forms.PictureBox();
            this.lblTemperatureTitle = new System.Windows.Forms.Label();
            this.lblTemperature = new System.Windows.Forms.Label();
            this.grpRaw = new System.Windows.Forms.GroupBox();
            this.txtRaw = new System.Windows.Forms.TextBox();
            this.btnExportCSV = new System.Windows.Forms.Button();
            this.btnExportExcel = new System.Windows.Forms.Button();
            this.dgvList = new System.Windows.Forms.DataGridView();
            this.cmsLanguage = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.sfdExport = new System.Windows.Forms.SaveFileDialog();
            this.pnlHeader.SuspendLayout();
            this.grpConnect.SuspendLayout();
            this.grpCurrent.SuspendLayout();
            this.grpRaw.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picEmblem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picModel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picViscosity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTemperature)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.btnSettings);
            this.pnlHeader.Controls.Add(this.picLogo);
            this.pnlHeader.Controls.Add(this.picTitle);
            this.pnlHeader.Controls.Add(this.picEmblem);
            this.pnlHeader.BackColor = System.Drawing.Color.White;
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(1024, 64);
            this.pnlHeader.TabIndex = 0;
            // 
            // picEmblem
            // 
            this.picEmblem.Image = global::DV_Works.Properties.Resources.zaldetor_emblem;
            this.picEmblem.Location = new System.Drawing.Point(8, 8);
            this.picEmblem.Name = "picEmblem";
            this.picEmblem.Size = new System.Drawing.Size(48, 48);
            this.picEmblem.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // picTitle
            // 
            this.picTitle.Image = global::DV_Works.Properties.Resources.Title;
            this.picTitle.Location = new System.Drawing.Point(64, 12);
            this.picTitle.Name = "picTitle";
            this.picTitle.Size = new System.Drawing.Size(300, 40);
            this.picTitle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // picLogo
            // 
            this.picLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picLogo.Image = global::DV_Works.Properties.Resources.zaldetor_logo;
            this.picLogo.Location = new System.Drawing.Point(750, 12);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(150, 40);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // btnSettings
            // 
            this.btnSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSettings.BackgroundImage = global::DV_Works.Properties.Resources.button_bg;
            this.btnSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSettings.Image = global::DV_Works.Properties.Resources.settings;
            this.btnSettings.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSettings.Location = new System.Drawing.Point(906, 12);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(110, 40);
            this.btnSettings.TabIndex = 0;
            this.btnSettings.Text = "Language";
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // grpConnect
            // 
            this.grpConnect.Controls.Add(this.picModel);
            this.grpConnect.Controls.Add(this.btnDisconnect);
            this.grpConnect.Controls.Add(this.btnConnect);
            this.grpConnect.Controls.Add(this.cbPort);
            this.grpConnect.Controls.Add(this.lblPort);
            this.grpConnect.Controls.Add(this.cbMode);
            this.grpConnect.Controls.Add(this.lblMode);
            this.grpConnect.Controls.Add(this.cbModel);
            this.grpConnect.Controls.Add(this.lblModel);
            this.grpConnect.Location = new System.Drawing.Point(8, 72);
            this.grpConnect.Name = "grpConnect";
            this.grpConnect.Size = new System.Drawing.Size(300, 300);
            this.grpConnect.TabIndex = 1;
            this.grpConnect.TabStop = false;
            this.grpConnect.Text = "Connection";
            // 
            // lblModel
            // 
            this.lblModel.AutoSize = true;
            this.lblModel.Location = new System.Drawing.Point(12, 28);
            this.lblModel.Name = "lblModel";
            this.lblModel.Text = "Model";
            // 
            // cbModel
            // 
            this.cbModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbModel.FormattingEnabled = true;
            this.cbModel.Location = new System.Drawing.Point(90, 24);
            this.cbModel.Name = "cbModel";
            this.cbModel.Size = new System.Drawing.Size(190, 21);
            this.cbModel.TabIndex = 0;
            this.cbModel.SelectedIndexChanged += new System.EventHandler(this.cbModel_SelectedIndexChanged);
            // 
            // lblMode
            // 
            this.lblMode.AutoSize = true;
            this.lblMode.Location = new System.Drawing.Point(12, 60);
            this.lblMode.Name = "lblMode";
            this.lblMode.Text = "Mode";
            // 
            // cbMode
            // 
            this.cbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMode.FormattingEnabled = true;
            this.cbMode.Location = new System.Drawing.Point(90, 56);
            this.cbMode.Name = "cbMode";
            this.cbMode.Size = new System.Drawing.Size(190, 21);
            this.cbMode.TabIndex = 1;
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(12, 92);
            this.lblPort.Name = "lblPort";
            this.lblPort.Text = "Port";
            // 
            // cbPort
            // 
            this.cbPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.cbPort.FormattingEnabled = true;
            this.cbPort.Location = new System.Drawing.Point(90, 88);
            this.cbPort.Name = "cbPort";
            this.cbPort.Size = new System.Drawing.Size(190, 21);
            this.cbPort.TabIndex = 2;
            // 
            // btnConnect
            // 
            this.btnConnect.BackgroundImage = global::DV_Works.Properties.Resources.button_bg;
            this.btnConnect.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnConnect.Location = new System.Drawing.Point(12, 122);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(130, 32);
            this.btnConnect.TabIndex = 3;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // btnDisconnect
            // 
            this.btnDisconnect.BackgroundImage = global::DV_Works.Properties.Resources.button_bg;
            this.btnDisconnect.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnDisconnect.Enabled = false;
            this.btnDisconnect.Location = new System.Drawing.Point(150, 122);
            this.btnDisconnect.Name = "btnDisconnect";
            this.btnDisconnect.Size = new System.Drawing.Size(130, 32);
            this.btnDisconnect.TabIndex = 4;
            this.btnDisconnect.Text = "Disconnect";
            this.btnDisconnect.UseVisualStyleBackColor = true;
            this.btnDisconnect.Click += new System.EventHandler(this.btnDisconnect_Click);
            // 
            // picModel
            // 
            this.picModel.Image = global::DV_Works.Properties.Resources.CL1;
            this.picModel.Location = new System.Drawing.Point(12, 162);
            this.picModel.Name = "picModel";
            this.picModel.Size = new System.Drawing.Size(268, 128);
            this.picModel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // grpCurrent
            // 
            this.grpCurrent.Controls.Add(this.lblTemperature);
            this.grpCurrent.Controls.Add(this.lblTemperatureTitle);
            this.grpCurrent.Controls.Add(this.picTemperature);
            this.grpCurrent.Controls.Add(this.lblViscosity);
            this.grpCurrent.Controls.Add(this.lblViscosityTitle);
            this.grpCurrent.Controls.Add(this.picViscosity);
            this.grpCurrent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpCurrent.Location = new System.Drawing.Point(316, 72);
            this.grpCurrent.Name = "grpCurrent";
            this.grpCurrent.Size = new System.Drawing.Size(700, 100);
            this.grpCurrent.TabIndex = 2;
            this.grpCurrent.TabStop = false;
            this.grpCurrent.Text = "Current measurement";
            // 
            // picViscosity
            // 
            this.picViscosity.Image = global::DV_Works.Properties.Resources.icon_viscosity;
            this.picViscosity.Location = new System.Drawing.Point(12, 28);
            this.picViscosity.Name = "picViscosity";
            this.picViscosity.Size = new System.Drawing.Size(48, 48);
            this.picViscosity.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // lblViscosityTitle
            // 
            this.lblViscosityTitle.AutoSize = true;
            this.lblViscosityTitle.Location = new System.Drawing.Point(66, 24);
            this.lblViscosityTitle.Name = "lblViscosityTitle";
            this.lblViscosityTitle.Text = "Viscosity (cP)";
            // 
            // lblViscosity
            // 
            this.lblViscosity.AutoSize = true;
            this.lblViscosity.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblViscosity.Location = new System.Drawing.Point(66, 46);
            this.lblViscosity.Name = "lblViscosity";
            this.lblViscosity.Text = "-";
            // 
            // picTemperature
            // 
            this.picTemperature.Image = global::DV_Works.Properties.Resources.icon_temp;
            this.picTemperature.Location = new System.Drawing.Point(350, 28);
            this.picTemperature.Name = "picTemperature";
            this.picTemperature.Size = new System.Drawing.Size(48, 48);
            this.picTemperature.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // lblTemperatureTitle
            // 
            this.lblTemperatureTitle.AutoSize = true;
            this.lblTemperatureTitle.Location = new System.Drawing.Point(404, 24);
            this.lblTemperatureTitle.Name = "lblTemperatureTitle";
            this.lblTemperatureTitle.Text = "Temperature (°C)";
            // 
            // lblTemperature
            // 
            this.lblTemperature.AutoSize = true;
            this.lblTemperature.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTemperature.Location = new System.Drawing.Point(404, 46);
            this.lblTemperature.Name = "lblTemperature";
            this.lblTemperature.Text = "-";
            // 
            // grpRaw
            // 
            this.grpRaw.Controls.Add(this.txtRaw);
            this.grpRaw.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpRaw.Location = new System.Drawing.Point(316, 180);
            this.grpRaw.Name = "grpRaw";
            this.grpRaw.Size = new System.Drawing.Size(700, 192);
            this.grpRaw.TabIndex = 3;
            this.grpRaw.TabStop = false;
            this.grpRaw.Text = "Raw data";
            // 
            // txtRaw
            // 
            this.txtRaw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtRaw.Location = new System.Drawing.Point(3, 16);
            this.txtRaw.Multiline = true;
            this.txtRaw.Name = "txtRaw";
            this.txtRaw.ReadOnly = true;
            this.txtRaw.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtRaw.Size = new System.Drawing.Size(694, 173);
            this.txtRaw.TabIndex = 0;
            // 
            // btnExportCSV
            // 
            this.btnExportCSV.BackgroundImage = global::DV_Works.Properties.Resources.button_bg;
            this.btnExportCSV.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnExportCSV.Location = new System.Drawing.Point(8, 380);
            this.btnExportCSV.Name = "btnExportCSV";
            this.btnExportCSV.Size = new System.Drawing.Size(140, 36);
            this.btnExportCSV.TabIndex = 4;
            this.btnExportCSV.Text = "Export CSV";
            this.btnExportCSV.UseVisualStyleBackColor = true;
            this.btnExportCSV.Click += new System.EventHandler(this.btnExportCSV_Click);
            // 
            // btnExportExcel
            // 
            this.btnExportExcel.BackgroundImage = global::DV_Works.Properties.Resources.button_bg;
            this.btnExportExcel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnExportExcel.Image = global::DV_Works.Properties.Resources.excel;
            this.btnExportExcel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportExcel.Location = new System.Drawing.Point(156, 380);
            this.btnExportExcel.Name = "btnExportExcel";
            this.btnExportExcel.Size = new System.Drawing.Size(140, 36);
            this.btnExportExcel.TabIndex = 5;
            this.btnExportExcel.Text = "Export Excel";
            this.btnExportExcel.UseVisualStyleBackColor = true;
            this.btnExportExcel.Click += new System.EventHandler(this.btnExportExcel_Click);
            // 
            // dgvList
            // 
            this.dgvList.AllowUserToAddRows = false;
            this.dgvList.AllowUserToDeleteRows = false;
            this.dgvList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvList.Location = new System.Drawing.Point(8, 424);
            this.dgvList.Name = "dgvList";
            this.dgvList.ReadOnly = true;
            this.dgvList.Size = new System.Drawing.Size(1008, 288);
            this.dgvList.TabIndex = 6;
            // 
            // cmsLanguage
            // 
            this.cmsLanguage.Name = "cmsLanguage";
            this.cmsLanguage.Size = new System.Drawing.Size(61, 4);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 720);
            this.Controls.Add(this.dgvList);
            this.Controls.Add(this.btnExportExcel);
            this.Controls.Add(this.btnExportCSV);
            this.Controls.Add(this.grpRaw);
            this.Controls.Add(this.grpCurrent);
            this.Controls.Add(this.grpConnect);
            this.Controls.Add(this.pnlHeader);
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DV-Works";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.pnlHeader.ResumeLayout(false);
            this.grpConnect.ResumeLayout(false);
            this.grpConnect.PerformLayout();
            this.grpCurrent.ResumeLayout(false);
            this.grpCurrent.PerformLayout();
            this.grpRaw.ResumeLayout(false);
            this.grpRaw.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picEmblem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picModel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picViscosity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTemperature)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.PictureBox picEmblem;
        private System.Windows.Forms.PictureBox picTitle;
        private System.Windows.Forms.PictureBox picLogo;
        private System.Windows.Forms.Button btnSettings;
        private System.Windows.Forms.GroupBox grpConnect;
        private System.Windows.Forms.Label lblModel;
        private System.Windows.Forms.ComboBox cbModel;
        private System.Windows.Forms.Label lblMode;
        private System.Windows.Forms.ComboBox cbMode;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.ComboBox cbPort;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.Button btnDisconnect;
        private System.Windows.Forms.PictureBox picModel;
        private System.Windows.Forms.GroupBox grpCurrent;
        private System.Windows.Forms.PictureBox picViscosity;
        private System.Windows.Forms.Label lblViscosityTitle;
        private System.Windows.Forms.Label lblViscosity;
        private System.Windows.Forms.PictureBox picTemperature;
        private System.Windows.Forms.Label lblTemperatureTitle;
        private System.Windows.Forms.Label lblTemperature;
        private System.Windows.Forms.GroupBox grpRaw;
        private System.Windows.Forms.TextBox txtRaw;
        private System.Windows.Forms.Button btnExportCSV;
        private System.Windows.Forms.Button btnExportExcel;
        private System.Windows.Forms.DataGridView dgvList;
        private System.Windows.Forms.ContextMenuStrip cmsLanguage;
        private System.Windows.Forms.SaveFileDialog sfdExport;
    }
}
