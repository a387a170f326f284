namespace Firmware_Loader.UIs
{
    partial class MainWindow
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
            this.LabelPath = new System.Windows.Forms.Label();
            this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.ButtonSelectPath = new System.Windows.Forms.Button();
            this.aboutFirmwareLoaderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FirmwarePath = new System.Windows.Forms.TextBox();
            this.OFDFirmware = new System.Windows.Forms.OpenFileDialog();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ListBoxStatus = new System.Windows.Forms.ListBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.ButtonStart = new System.Windows.Forms.Button();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.StatusMenu = new System.Windows.Forms.StatusStrip();
            this.StatusCbx = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.StatusTime = new System.Windows.Forms.ToolStripStatusLabel();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolMenuResearch = new System.Windows.Forms.ToolStripButton();
            this.DayTimer = new System.Windows.Forms.Timer(this.components);
            this.ToolMenu = new System.Windows.Forms.ToolStrip();
            this.dateiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MyMenu = new System.Windows.Forms.MenuStrip();
            this.simulationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.StatusMenu.SuspendLayout();
            this.ToolMenu.SuspendLayout();
            this.MyMenu.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // LabelPath
            // 
            this.LabelPath.AutoSize = true;
            this.LabelPath.Location = new System.Drawing.Point(-55, 30);
            this.LabelPath.Name = "LabelPath";
            this.LabelPath.Size = new System.Drawing.Size(52, 13);
            this.LabelPath.TabIndex = 14;
            this.LabelPath.Text = "Firmware:";
            // 
            // ButtonSelectPath
            // 
            this.ButtonSelectPath.Location = new System.Drawing.Point(306, 0);
            this.ButtonSelectPath.Name = "ButtonSelectPath";
            this.ButtonSelectPath.Size = new System.Drawing.Size(96, 23);
            this.ButtonSelectPath.TabIndex = 13;
            this.ButtonSelectPath.Text = "Select Firmware";
            this.ButtonSelectPath.UseVisualStyleBackColor = true;
            this.ButtonSelectPath.Click += new System.EventHandler(this.ButtonSelectPath_Click);
            // 
            // aboutFirmwareLoaderToolStripMenuItem
            // 
            this.aboutFirmwareLoaderToolStripMenuItem.Name = "aboutFirmwareLoaderToolStripMenuItem";
            this.aboutFirmwareLoaderToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.aboutFirmwareLoaderToolStripMenuItem.Text = "About Firmware-Loader";
            this.aboutFirmwareLoaderToolStripMenuItem.Click += new System.EventHandler(this.AboutFirmwareLoaderToolStripMenuItem_Click);
            // 
            // FirmwarePath
            // 
            this.FirmwarePath.Location = new System.Drawing.Point(61, 3);
            this.FirmwarePath.MaxLength = 256;
            this.FirmwarePath.Name = "FirmwarePath";
            this.FirmwarePath.ReadOnly = true;
            this.FirmwarePath.Size = new System.Drawing.Size(239, 20);
            this.FirmwarePath.TabIndex = 12;
            this.FirmwarePath.Click += new System.EventHandler(this.ButtonSelectPath_Click);
            // 
            // OFDFirmware
            // 
            this.OFDFirmware.Filter = "Telsarel Firmware Image (*.wfi)|*.wfi|All files (*.*)|*.*";
            this.OFDFirmware.InitialDirectory = "D:\\work\\FirmwareLoader\\FirmwareLoader\\Example";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ListBoxStatus);
            this.groupBox1.Controls.Add(this.progressBar1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 105);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(414, 220);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Status";
            // 
            // ListBoxStatus
            // 
            this.ListBoxStatus.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ListBoxStatus.FormattingEnabled = true;
            this.ListBoxStatus.Location = new System.Drawing.Point(12, 58);
            this.ListBoxStatus.Name = "ListBoxStatus";
            this.ListBoxStatus.Size = new System.Drawing.Size(390, 147);
            this.ListBoxStatus.TabIndex = 8;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 19);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(392, 33);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar1.TabIndex = 7;
            // 
            // ButtonStart
            // 
            this.ButtonStart.Enabled = false;
            this.ButtonStart.Location = new System.Drawing.Point(306, 29);
            this.ButtonStart.Name = "ButtonStart";
            this.ButtonStart.Size = new System.Drawing.Size(96, 23);
            this.ButtonStart.TabIndex = 15;
            this.ButtonStart.Text = "Start Update";
            this.ButtonStart.UseVisualStyleBackColor = true;
            this.ButtonStart.Click += new System.EventHandler(this.ButtonStart_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutFirmwareLoaderToolStripMenuItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(24, 20);
            this.toolStripMenuItem1.Text = "?";
            // 
            // StatusMenu
            // 
            this.StatusMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusCbx,
            this.toolStripStatusLabel2,
            this.StatusTime});
            this.StatusMenu.Location = new System.Drawing.Point(0, 325);
            this.StatusMenu.Name = "StatusMenu";
            this.StatusMenu.Size = new System.Drawing.Size(414, 22);
            this.StatusMenu.SizingGrip = false;
            this.StatusMenu.TabIndex = 10;
            this.StatusMenu.Text = "Status";
            // 
            // StatusCbx
            // 
            this.StatusCbx.Name = "StatusCbx";
            this.StatusCbx.Size = new System.Drawing.Size(29, 17);
            this.StatusCbx.Text = "CBX";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(339, 17);
            this.toolStripStatusLabel2.Spring = true;
            // 
            // StatusTime
            // 
            this.StatusTime.Name = "StatusTime";
            this.StatusTime.Size = new System.Drawing.Size(31, 17);
            this.StatusTime.Text = "time";
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.closeToolStripMenuItem.Text = "Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.ApplicationClose);
            // 
            // ToolMenuResearch
            // 
            this.ToolMenuResearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolMenuResearch.Image = ((System.Drawing.Image)(resources.GetObject("ToolMenuResearch.Image")));
            this.ToolMenuResearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolMenuResearch.Name = "ToolMenuResearch";
            this.ToolMenuResearch.Size = new System.Drawing.Size(23, 22);
            this.ToolMenuResearch.Text = "Research CBX";
            this.ToolMenuResearch.Click += new System.EventHandler(this.StatusCbx_Click);
            // 
            // DayTimer
            // 
            this.DayTimer.Enabled = true;
            this.DayTimer.Interval = 250;
            this.DayTimer.Tick += new System.EventHandler(this.DayTimer_Tick);
            // 
            // ToolMenu
            // 
            this.ToolMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolMenuResearch});
            this.ToolMenu.Location = new System.Drawing.Point(0, 24);
            this.ToolMenu.Name = "ToolMenu";
            this.ToolMenu.Size = new System.Drawing.Size(414, 25);
            this.ToolMenu.TabIndex = 9;
            this.ToolMenu.Text = "toolStrip1";
            // 
            // dateiToolStripMenuItem
            // 
            this.dateiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.closeToolStripMenuItem});
            this.dateiToolStripMenuItem.Name = "dateiToolStripMenuItem";
            this.dateiToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.dateiToolStripMenuItem.Text = "File";
            // 
            // MyMenu
            // 
            this.MyMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dateiToolStripMenuItem,
            this.toolStripMenuItem1,
            this.simulationToolStripMenuItem});
            this.MyMenu.Location = new System.Drawing.Point(0, 0);
            this.MyMenu.Name = "MyMenu";
            this.MyMenu.Size = new System.Drawing.Size(414, 24);
            this.MyMenu.TabIndex = 11;
            this.MyMenu.Text = "Menu";
            // 
            // simulationToolStripMenuItem
            // 
            this.simulationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startToolStripMenuItem});
            this.simulationToolStripMenuItem.Name = "simulationToolStripMenuItem";
            this.simulationToolStripMenuItem.Size = new System.Drawing.Size(76, 20);
            this.simulationToolStripMenuItem.Text = "Simulation";
            this.simulationToolStripMenuItem.Visible = false;
            // 
            // startToolStripMenuItem
            // 
            this.startToolStripMenuItem.Name = "startToolStripMenuItem";
            this.startToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) 
            | System.Windows.Forms.Keys.Space)));
            this.startToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.startToolStripMenuItem.Text = "Start";
            this.startToolStripMenuItem.Click += new System.EventHandler(this.startToolStripMenuItem_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.FirmwarePath);
            this.panel1.Controls.Add(this.ButtonSelectPath);
            this.panel1.Controls.Add(this.ButtonStart);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 49);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(414, 56);
            this.panel1.TabIndex = 17;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 18;
            this.label1.Text = "Firmware:";
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(414, 347);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.LabelPath);
            this.Controls.Add(this.StatusMenu);
            this.Controls.Add(this.ToolMenu);
            this.Controls.Add(this.MyMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(430, 385);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(430, 385);
            this.Name = "MainWindow";
            this.Text = "ACT20C Firmware-Loader";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.StatusMenu.ResumeLayout(false);
            this.StatusMenu.PerformLayout();
            this.ToolMenu.ResumeLayout(false);
            this.ToolMenu.PerformLayout();
            this.MyMenu.ResumeLayout(false);
            this.MyMenu.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label LabelPath;
        private System.Windows.Forms.ToolTip ToolTip;
        private System.Windows.Forms.Button ButtonSelectPath;
        private System.Windows.Forms.ToolStripMenuItem aboutFirmwareLoaderToolStripMenuItem;
        private System.Windows.Forms.TextBox FirmwarePath;
        private System.Windows.Forms.OpenFileDialog OFDFirmware;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListBox ListBoxStatus;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button ButtonStart;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.StatusStrip StatusMenu;
        private System.Windows.Forms.ToolStripStatusLabel StatusCbx;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel StatusTime;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton ToolMenuResearch;
        private System.Windows.Forms.Timer DayTimer;
        private System.Windows.Forms.ToolStrip ToolMenu;
        private System.Windows.Forms.ToolStripMenuItem dateiToolStripMenuItem;
        private System.Windows.Forms.MenuStrip MyMenu;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripMenuItem simulationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startToolStripMenuItem;
    }
}
