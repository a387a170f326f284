namespace ACT20MParameterInput.TempSensorType
{
    partial class TempSensorTypeControlUi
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TempSensorTypeControlUi));
            this.radioType = new System.Windows.Forms.RadioButton();
            this.cbConnType = new System.Windows.Forms.ComboBox();
            this.cbSubType = new System.Windows.Forms.ComboBox();
            this.stateIconSubType = new SydaRio.DtmManager.DtmUi.WinFormsControls.ParameterStateIcon();
            this.stateIconConnType = new SydaRio.DtmManager.DtmUi.WinFormsControls.ParameterStateIcon();
            this.stateIconType = new SydaRio.DtmManager.DtmUi.WinFormsControls.ParameterStateIcon();
            ((System.ComponentModel.ISupportInitialize)(this.stateIconSubType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateIconConnType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateIconType)).BeginInit();
            this.SuspendLayout();
            // 
            // radioType
            // 
            this.radioType.AutoSize = true;
            this.radioType.Location = new System.Drawing.Point(40, 4);
            this.radioType.Name = "radioType";
            this.radioType.Size = new System.Drawing.Size(35, 17);
            this.radioType.TabIndex = 1;
            this.radioType.TabStop = true;
            this.radioType.Text = "Pt";
            this.radioType.UseVisualStyleBackColor = true;
            this.radioType.CheckedChanged += new System.EventHandler(this.radioType_CheckedChanged);
            // 
            // cbConnType
            // 
            this.cbConnType.AllowDrop = true;
            this.cbConnType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbConnType.FormattingEnabled = true;
            this.cbConnType.Items.AddRange(new object[] {
            "2 Wires",
            "3 Wires",
            "4 Wires"});
            this.cbConnType.Location = new System.Drawing.Point(248, 2);
            this.cbConnType.Name = "cbConnType";
            this.cbConnType.Size = new System.Drawing.Size(101, 21);
            this.cbConnType.TabIndex = 2;
            this.cbConnType.SelectedIndexChanged += new System.EventHandler(this.cbConnType_SelectedIndexChanged);
            // 
            // cbSubType
            // 
            this.cbSubType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSubType.FormattingEnabled = true;
            this.cbSubType.Items.AddRange(new object[] {
            "Pt100",
            "Pt200",
            "Pt250"});
            this.cbSubType.Location = new System.Drawing.Point(111, 2);
            this.cbSubType.Name = "cbSubType";
            this.cbSubType.Size = new System.Drawing.Size(101, 21);
            this.cbSubType.TabIndex = 3;
            this.cbSubType.SelectedIndexChanged += new System.EventHandler(this.cbSubType_SelectedIndexChanged);
            // 
            // stateIconSubType
            // 
            this.stateIconSubType.Image = ((System.Drawing.Image)(resources.GetObject("stateIconSubType.Image")));
            this.stateIconSubType.Location = new System.Drawing.Point(83, 2);
            this.stateIconSubType.Margin = new System.Windows.Forms.Padding(0);
            this.stateIconSubType.Name = "stateIconSubType";
            this.stateIconSubType.Size = new System.Drawing.Size(20, 20);
            this.stateIconSubType.State = SydaRio.DtmManager.DtmUi.ViewModel.ParameterState.InvalidValue;
            this.stateIconSubType.StateMessage = "";
            this.stateIconSubType.TabIndex = 7;
            this.stateIconSubType.TabStop = false;
            // 
            // stateIconConnType
            // 
            this.stateIconConnType.Image = ((System.Drawing.Image)(resources.GetObject("stateIconConnType.Image")));
            this.stateIconConnType.Location = new System.Drawing.Point(220, 2);
            this.stateIconConnType.Margin = new System.Windows.Forms.Padding(0);
            this.stateIconConnType.Name = "stateIconConnType";
            this.stateIconConnType.Size = new System.Drawing.Size(20, 20);
            this.stateIconConnType.State = SydaRio.DtmManager.DtmUi.ViewModel.ParameterState.InvalidValue;
            this.stateIconConnType.StateMessage = "";
            this.stateIconConnType.TabIndex = 8;
            this.stateIconConnType.TabStop = false;
            // 
            // stateIconType
            // 
            this.stateIconType.Image = ((System.Drawing.Image)(resources.GetObject("stateIconType.Image")));
            this.stateIconType.Location = new System.Drawing.Point(12, 2);
            this.stateIconType.Margin = new System.Windows.Forms.Padding(0);
            this.stateIconType.Name = "stateIconType";
            this.stateIconType.Size = new System.Drawing.Size(20, 20);
            this.stateIconType.State = SydaRio.DtmManager.DtmUi.ViewModel.ParameterState.InvalidValue;
            this.stateIconType.StateMessage = "";
            this.stateIconType.TabIndex = 9;
            this.stateIconType.TabStop = false;
            // 
            // TempSensorTypeControlUi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.stateIconType);
            this.Controls.Add(this.stateIconConnType);
            this.Controls.Add(this.stateIconSubType);
            this.Controls.Add(this.cbSubType);
            this.Controls.Add(this.cbConnType);
            this.Controls.Add(this.radioType);
            this.Name = "TempSensorTypeControlUi";
            this.Size = new System.Drawing.Size(361, 26);
            ((System.ComponentModel.ISupportInitialize)(this.stateIconSubType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateIconConnType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateIconType)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cbConnType;
        private System.Windows.Forms.ComboBox cbSubType;
        public System.Windows.Forms.RadioButton radioType;
        private SydaRio.DtmManager.DtmUi.WinFormsControls.ParameterStateIcon stateIconSubType;
        private SydaRio.DtmManager.DtmUi.WinFormsControls.ParameterStateIcon stateIconConnType;
        private SydaRio.DtmManager.DtmUi.WinFormsControls.ParameterStateIcon stateIconType;
    }
}
