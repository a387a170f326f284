namespace Act20cParameterUI.UiParameterOutput {
	internal partial class OutputParameterUi {
		[System.CodeDom.Compiler.GeneratedCode("Visual Studio 2010 Designer", "10.0.0.0")]
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.toolTipController = new System.Windows.Forms.ToolTip(this.components);
			this.gbUserDefinedRange = new System.Windows.Forms.GroupBox();
			this.fdtTextUserDefinedHigh = new Act20cParameterUI.Controls.FdtCustomTextControl();
			this.fdtTextUserDefinedLow = new Act20cParameterUI.Controls.FdtCustomTextControl();
			this.gbErrorAction = new System.Windows.Forms.GroupBox();
			this.fdtListboxErrorAction = new Act20cParameterUI.Controls.FdtComboBoxControlWithoutUnit();
			this.gbRange = new System.Windows.Forms.GroupBox();
			this.checkBoxInverted = new SydaRio.DtmManager.DtmUi.WinFormsControls.FdtBitEnumeratedControl();
			this.fdtListboxRange = new Act20cParameterUI.Controls.FdtComboBoxControlWithoutUnit();
			this.gbOutputType = new System.Windows.Forms.GroupBox();
			this.fdtListboxOutputType = new Act20cParameterUI.Controls.FdtComboBoxControlWithoutUnit();
			this.gbTerminalConnections = new System.Windows.Forms.GroupBox();
			this.PicBoxTerminalsOutput = new System.Windows.Forms.PictureBox();
			this.gbUserDefinedRange.SuspendLayout();
			this.gbErrorAction.SuspendLayout();
			this.gbRange.SuspendLayout();
			this.gbOutputType.SuspendLayout();
			this.gbTerminalConnections.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PicBoxTerminalsOutput)).BeginInit();
			this.SuspendLayout();
			// 
			// gbUserDefinedRange
			// 
			this.gbUserDefinedRange.Controls.Add(this.fdtTextUserDefinedHigh);
			this.gbUserDefinedRange.Controls.Add(this.fdtTextUserDefinedLow);
			this.gbUserDefinedRange.Location = new System.Drawing.Point(351, 70);
			this.gbUserDefinedRange.Name = "gbUserDefinedRange";
			this.gbUserDefinedRange.Size = new System.Drawing.Size(323, 90);
			this.gbUserDefinedRange.TabIndex = 3;
			this.gbUserDefinedRange.TabStop = false;
			this.gbUserDefinedRange.Tag = "605";
			this.gbUserDefinedRange.Text = "User Defined Range";
			// 
			// fdtTextUserDefinedHigh
			// 
			this.fdtTextUserDefinedHigh.ControlHeight = 0;
			this.fdtTextUserDefinedHigh.ControlWidth = 0;
			this.fdtTextUserDefinedHigh.LabelAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			this.fdtTextUserDefinedHigh.LabelLines = 1;
			this.fdtTextUserDefinedHigh.LabelWidth = 130;
			this.fdtTextUserDefinedHigh.Location = new System.Drawing.Point(10, 53);
			this.fdtTextUserDefinedHigh.MaxLength = 0;
			this.fdtTextUserDefinedHigh.Name = "fdtTextUserDefinedHigh";
			this.fdtTextUserDefinedHigh.Size = new System.Drawing.Size(306, 24);
			this.fdtTextUserDefinedHigh.TabIndex = 1;
			this.fdtTextUserDefinedHigh.TextBoxAutoSize = false;
			this.fdtTextUserDefinedHigh.TextControlAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.fdtTextUserDefinedHigh.TextControlReadOnly = false;
			this.fdtTextUserDefinedHigh.TextControlWidth = 110;
			this.fdtTextUserDefinedHigh.Tooltip = null;
			this.fdtTextUserDefinedHigh.UnitVisible = true;
			// 
			// fdtTextUserDefinedLow
			// 
			this.fdtTextUserDefinedLow.ControlHeight = 0;
			this.fdtTextUserDefinedLow.ControlWidth = 0;
			this.fdtTextUserDefinedLow.LabelAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			this.fdtTextUserDefinedLow.LabelLines = 1;
			this.fdtTextUserDefinedLow.LabelWidth = 130;
			this.fdtTextUserDefinedLow.Location = new System.Drawing.Point(10, 19);
			this.fdtTextUserDefinedLow.MaxLength = 0;
			this.fdtTextUserDefinedLow.Name = "fdtTextUserDefinedLow";
			this.fdtTextUserDefinedLow.Size = new System.Drawing.Size(306, 24);
			this.fdtTextUserDefinedLow.TabIndex = 0;
			this.fdtTextUserDefinedLow.TextBoxAutoSize = false;
			this.fdtTextUserDefinedLow.TextControlAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.fdtTextUserDefinedLow.TextControlReadOnly = false;
			this.fdtTextUserDefinedLow.TextControlWidth = 110;
			this.fdtTextUserDefinedLow.Tooltip = null;
			this.fdtTextUserDefinedLow.UnitVisible = true;
			// 
			// gbErrorAction
			// 
			this.gbErrorAction.Controls.Add(this.fdtListboxErrorAction);
			this.gbErrorAction.Location = new System.Drawing.Point(351, 9);
			this.gbErrorAction.Name = "gbErrorAction";
			this.gbErrorAction.Size = new System.Drawing.Size(323, 55);
			this.gbErrorAction.TabIndex = 2;
			this.gbErrorAction.TabStop = false;
			this.gbErrorAction.Tag = "601";
			this.gbErrorAction.Text = "Action on Error";
			// 
			// fdtListboxErrorAction
			// 
			this.fdtListboxErrorAction.ControlWidth = 0;
			this.fdtListboxErrorAction.LabelLines = 1;
			this.fdtListboxErrorAction.LabelWidth = 90;
			this.fdtListboxErrorAction.Location = new System.Drawing.Point(10, 19);
			this.fdtListboxErrorAction.Name = "fdtListboxErrorAction";
			this.fdtListboxErrorAction.Size = new System.Drawing.Size(300, 24);
			this.fdtListboxErrorAction.TabIndex = 0;
			this.fdtListboxErrorAction.Tooltip = null;
			// 
			// gbRange
			// 
			this.gbRange.Controls.Add(this.checkBoxInverted);
			this.gbRange.Controls.Add(this.fdtListboxRange);
			this.gbRange.Location = new System.Drawing.Point(15, 70);
			this.gbRange.Name = "gbRange";
			this.gbRange.Size = new System.Drawing.Size(330, 90);
			this.gbRange.TabIndex = 1;
			this.gbRange.TabStop = false;
			this.gbRange.Tag = "606";
			this.gbRange.Text = "Range";
			// 
			// checkBoxInverted
			// 
			this.checkBoxInverted.LabelLines = 1;
			this.checkBoxInverted.Location = new System.Drawing.Point(10, 53);
			this.checkBoxInverted.Name = "checkBoxInverted";
			this.checkBoxInverted.Size = new System.Drawing.Size(306, 20);
			this.checkBoxInverted.TabIndex = 1;
			this.checkBoxInverted.Tag = "";
			this.checkBoxInverted.Tooltip = null;
			// 
			// fdtListboxRange
			// 
			this.fdtListboxRange.ControlWidth = 0;
			this.fdtListboxRange.LabelLines = 1;
			this.fdtListboxRange.LabelWidth = 90;
			this.fdtListboxRange.Location = new System.Drawing.Point(10, 19);
			this.fdtListboxRange.Name = "fdtListboxRange";
			this.fdtListboxRange.Size = new System.Drawing.Size(306, 24);
			this.fdtListboxRange.TabIndex = 0;
			this.fdtListboxRange.Tooltip = null;
			// 
			// gbOutputType
			// 
			this.gbOutputType.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.gbOutputType.Controls.Add(this.fdtListboxOutputType);
			this.gbOutputType.Location = new System.Drawing.Point(15, 9);
			this.gbOutputType.Name = "gbOutputType";
			this.gbOutputType.Size = new System.Drawing.Size(330, 55);
			this.gbOutputType.TabIndex = 0;
			this.gbOutputType.TabStop = false;
			this.gbOutputType.Tag = "600";
			this.gbOutputType.Text = "Analog Output Type";
			// 
			// fdtListboxOutputType
			// 
			this.fdtListboxOutputType.AllowDrop = true;
			this.fdtListboxOutputType.ControlWidth = 0;
			this.fdtListboxOutputType.LabelLines = 1;
			this.fdtListboxOutputType.LabelWidth = 90;
			this.fdtListboxOutputType.Location = new System.Drawing.Point(10, 19);
			this.fdtListboxOutputType.Name = "fdtListboxOutputType";
			this.fdtListboxOutputType.Size = new System.Drawing.Size(306, 24);
			this.fdtListboxOutputType.TabIndex = 0;
			this.fdtListboxOutputType.Tooltip = null;
			// 
			// gbTerminalConnections
			// 
			this.gbTerminalConnections.Controls.Add(this.PicBoxTerminalsOutput);
			this.gbTerminalConnections.Location = new System.Drawing.Point(15, 166);
			this.gbTerminalConnections.Name = "gbTerminalConnections";
			this.gbTerminalConnections.Size = new System.Drawing.Size(659, 330);
			this.gbTerminalConnections.TabIndex = 4;
			this.gbTerminalConnections.TabStop = false;
			this.gbTerminalConnections.Text = "Terminal Connections";
			// 
			// PicBoxTerminalsOutput
			// 
			this.PicBoxTerminalsOutput.Location = new System.Drawing.Point(228, 19);
			this.PicBoxTerminalsOutput.Name = "PicBoxTerminalsOutput";
			this.PicBoxTerminalsOutput.Size = new System.Drawing.Size(300, 300);
			this.PicBoxTerminalsOutput.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.PicBoxTerminalsOutput.TabIndex = 1;
			this.PicBoxTerminalsOutput.TabStop = false;
			// 
			// OutputParameterUi
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(650, 495);
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.gbUserDefinedRange);
			this.Controls.Add(this.gbErrorAction);
			this.Controls.Add(this.gbRange);
			this.Controls.Add(this.gbOutputType);
			this.Controls.Add(this.gbTerminalConnections);
			this.Name = "OutputParameterUi";
			this.Padding = new System.Windows.Forms.Padding(15);
			this.Size = new System.Drawing.Size(692, 514);
			this.gbUserDefinedRange.ResumeLayout(false);
			this.gbErrorAction.ResumeLayout(false);
			this.gbRange.ResumeLayout(false);
			this.gbOutputType.ResumeLayout(false);
			this.gbTerminalConnections.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PicBoxTerminalsOutput)).EndInit();
			this.ResumeLayout(false);
		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTipController;
		private System.Windows.Forms.GroupBox gbTerminalConnections;
		private Act20cParameterUI.Controls.FdtComboBoxControlWithoutUnit fdtListboxOutputType;
		private System.Windows.Forms.GroupBox gbOutputType;
		private System.Windows.Forms.PictureBox PicBoxTerminalsOutput;
		private System.Windows.Forms.GroupBox gbRange;
		private Act20cParameterUI.Controls.FdtComboBoxControlWithoutUnit fdtListboxRange;
		private Act20cParameterUI.Controls.FdtCustomTextControl fdtTextUserDefinedHigh;
		private Act20cParameterUI.Controls.FdtCustomTextControl fdtTextUserDefinedLow;
		private System.Windows.Forms.GroupBox gbErrorAction;
		private Act20cParameterUI.Controls.FdtComboBoxControlWithoutUnit fdtListboxErrorAction;
		private SydaRio.DtmManager.DtmUi.WinFormsControls.FdtBitEnumeratedControl checkBoxInverted;
		private System.Windows.Forms.GroupBox gbUserDefinedRange;
	}
}
