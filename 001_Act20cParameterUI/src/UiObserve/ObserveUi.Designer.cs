namespace Act20cParameterUI.UiObserve
{
    partial class ObserveUi
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DtmAccess.UpdateUi -= OnDtmAccessUpdateUi;
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTipController = new System.Windows.Forms.ToolTip(this.components);
            this.GbCurrentVoltage = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.UpdateTimer = new System.Windows.Forms.Timer(this.components);
            this.GbDisplay = new System.Windows.Forms.GroupBox();
            this.GbAnalogProcessValue = new System.Windows.Forms.GroupBox();
            this.PpbAnalogIn = new Act20cParameterUI.Controls.PercentProgressBar.PercentProgressBarControl();
            this.FdtTextControlAnalogIn = new Act20cParameterUI.Controls.FdtCustomTextControl();
            this.PpbAnalogOut = new Act20cParameterUI.Controls.PercentProgressBar.PercentProgressBarControl();
            this.FdtTextControlAnalogOut = new Act20cParameterUI.Controls.FdtCustomTextControl();
            this.SecondDisplay = new Act20cParameterUI.Controls.ProcessValueDisplay.ProcessValueDisplay();
            this.MainDisplay = new Act20cParameterUI.Controls.ProcessValueDisplay.ProcessValueDisplay();
            this.GbCurrentVoltage.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.GbDisplay.SuspendLayout();
            this.GbAnalogProcessValue.SuspendLayout();
            this.SuspendLayout();
            // 
            // GbCurrentVoltage
            // 
            this.GbCurrentVoltage.Controls.Add(this.tableLayoutPanel1);
            this.GbCurrentVoltage.Location = new System.Drawing.Point(6, 19);
            this.GbCurrentVoltage.Name = "GbCurrentVoltage";
            this.GbCurrentVoltage.Padding = new System.Windows.Forms.Padding(10);
            this.GbCurrentVoltage.Size = new System.Drawing.Size(555, 138);
            this.GbCurrentVoltage.TabIndex = 0;
            this.GbCurrentVoltage.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(10, 23);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(535, 105);
            this.tableLayoutPanel1.TabIndex = 9;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.PpbAnalogIn);
            this.panel1.Controls.Add(this.FdtTextControlAnalogIn);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(3);
            this.panel1.Size = new System.Drawing.Size(261, 99);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.PpbAnalogOut);
            this.panel2.Controls.Add(this.FdtTextControlAnalogOut);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(270, 3);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(3);
            this.panel2.Size = new System.Drawing.Size(262, 99);
            this.panel2.TabIndex = 1;
            // 
            // GbDisplay
            // 
            this.GbDisplay.AutoSize = true;
            this.GbDisplay.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.GbDisplay.Controls.Add(this.SecondDisplay);
            this.GbDisplay.Controls.Add(this.MainDisplay);
            this.GbDisplay.Location = new System.Drawing.Point(6, 163);
            this.GbDisplay.MinimumSize = new System.Drawing.Size(555, 0);
            this.GbDisplay.Name = "GbDisplay";
            this.GbDisplay.Size = new System.Drawing.Size(555, 206);
            this.GbDisplay.TabIndex = 1;
            this.GbDisplay.TabStop = false;
            this.GbDisplay.Text = "Display";
            // 
            // GbAnalogProcessValue
            // 
            this.GbAnalogProcessValue.AutoSize = true;
            this.GbAnalogProcessValue.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.GbAnalogProcessValue.Controls.Add(this.GbCurrentVoltage);
            this.GbAnalogProcessValue.Controls.Add(this.GbDisplay);
            this.GbAnalogProcessValue.Location = new System.Drawing.Point(15, 18);
            this.GbAnalogProcessValue.Name = "GbAnalogProcessValue";
            this.GbAnalogProcessValue.Size = new System.Drawing.Size(567, 388);
            this.GbAnalogProcessValue.TabIndex = 2;
            this.GbAnalogProcessValue.TabStop = false;
            // 
            // PpbAnalogIn
            // 
            this.PpbAnalogIn.Dock = System.Windows.Forms.DockStyle.Top;
            this.PpbAnalogIn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.PpbAnalogIn.Location = new System.Drawing.Point(3, 27);
            this.PpbAnalogIn.Name = "PpbAnalogIn";
            this.PpbAnalogIn.Size = new System.Drawing.Size(255, 65);
            this.PpbAnalogIn.TabIndex = 7;
            // 
            // FdtTextControlAnalogIn
            // 
            this.FdtTextControlAnalogIn.ControlHeight = 0;
            this.FdtTextControlAnalogIn.ControlWidth = 0;
            this.FdtTextControlAnalogIn.Dock = System.Windows.Forms.DockStyle.Top;
            this.FdtTextControlAnalogIn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FdtTextControlAnalogIn.LabelAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.FdtTextControlAnalogIn.LabelLines = 1;
            this.FdtTextControlAnalogIn.LabelWidth = 40;
            this.FdtTextControlAnalogIn.Location = new System.Drawing.Point(3, 3);
            this.FdtTextControlAnalogIn.MaxLength = 0;
            this.FdtTextControlAnalogIn.Name = "FdtTextControlAnalogIn";
            this.FdtTextControlAnalogIn.Size = new System.Drawing.Size(255, 24);
            this.FdtTextControlAnalogIn.TabIndex = 8;
            this.FdtTextControlAnalogIn.TextBoxAutoSize = false;
            this.FdtTextControlAnalogIn.TextControlAlignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.FdtTextControlAnalogIn.TextControlReadOnly = false;
            this.FdtTextControlAnalogIn.TextControlWidth = 120;
            this.FdtTextControlAnalogIn.Tooltip = null;
            this.FdtTextControlAnalogIn.UnitVisible = true;
            // 
            // PpbAnalogOut
            // 
            this.PpbAnalogOut.Dock = System.Windows.Forms.DockStyle.Top;
            this.PpbAnalogOut.ForeColor = System.Drawing.SystemColors.ControlText;
            this.PpbAnalogOut.Location = new System.Drawing.Point(3, 27);
            this.PpbAnalogOut.Name = "PpbAnalogOut";
            this.PpbAnalogOut.Size = new System.Drawing.Size(256, 65);
            this.PpbAnalogOut.TabIndex = 8;
            // 
            // FdtTextControlAnalogOut
            // 
            this.FdtTextControlAnalogOut.ControlHeight = 0;
            this.FdtTextControlAnalogOut.ControlWidth = 0;
            this.FdtTextControlAnalogOut.Dock = System.Windows.Forms.DockStyle.Top;
            this.FdtTextControlAnalogOut.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FdtTextControlAnalogOut.LabelAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.FdtTextControlAnalogOut.LabelLines = 1;
            this.FdtTextControlAnalogOut.LabelWidth = 40;
            this.FdtTextControlAnalogOut.Location = new System.Drawing.Point(3, 3);
            this.FdtTextControlAnalogOut.MaxLength = 0;
            this.FdtTextControlAnalogOut.Name = "FdtTextControlAnalogOut";
            this.FdtTextControlAnalogOut.Size = new System.Drawing.Size(256, 24);
            this.FdtTextControlAnalogOut.TabIndex = 9;
            this.FdtTextControlAnalogOut.TextBoxAutoSize = false;
            this.FdtTextControlAnalogOut.TextControlAlignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.FdtTextControlAnalogOut.TextControlReadOnly = false;
            this.FdtTextControlAnalogOut.TextControlWidth = 120;
            this.FdtTextControlAnalogOut.Tooltip = null;
            this.FdtTextControlAnalogOut.UnitVisible = true;
            // 
            // SecondDisplay
            // 
            this.SecondDisplay.AutoSize = true;
            this.SecondDisplay.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.SecondDisplay.Location = new System.Drawing.Point(10, 106);
            this.SecondDisplay.Name = "SecondDisplay";
            this.SecondDisplay.Size = new System.Drawing.Size(539, 81);
            this.SecondDisplay.TabIndex = 3;
            // 
            // MainDisplay
            // 
            this.MainDisplay.AutoSize = true;
            this.MainDisplay.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.MainDisplay.Location = new System.Drawing.Point(10, 19);
            this.MainDisplay.Name = "MainDisplay";
            this.MainDisplay.Size = new System.Drawing.Size(539, 81);
            this.MainDisplay.TabIndex = 2;
            // 
            // ObserveUi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(520, 155);
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.GbAnalogProcessValue);
            this.Name = "ObserveUi";
            this.Padding = new System.Windows.Forms.Padding(15);
            this.Size = new System.Drawing.Size(600, 424);
            this.GbCurrentVoltage.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.GbDisplay.ResumeLayout(false);
            this.GbDisplay.PerformLayout();
            this.GbAnalogProcessValue.ResumeLayout(false);
            this.GbAnalogProcessValue.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolTip toolTipController;
        private System.Windows.Forms.GroupBox GbCurrentVoltage;
        private System.Windows.Forms.Timer UpdateTimer;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private Act20cParameterUI.Controls.PercentProgressBar.PercentProgressBarControl PpbAnalogIn;
        private Act20cParameterUI.Controls.FdtCustomTextControl FdtTextControlAnalogIn;
        private System.Windows.Forms.Panel panel2;
        private Act20cParameterUI.Controls.PercentProgressBar.PercentProgressBarControl PpbAnalogOut;
        private Act20cParameterUI.Controls.FdtCustomTextControl FdtTextControlAnalogOut;
        private System.Windows.Forms.GroupBox GbDisplay;
        private System.Windows.Forms.GroupBox GbAnalogProcessValue;
        private Act20cParameterUI.Controls.ProcessValueDisplay.ProcessValueDisplay SecondDisplay;
        private Act20cParameterUI.Controls.ProcessValueDisplay.ProcessValueDisplay MainDisplay;
    }
}
