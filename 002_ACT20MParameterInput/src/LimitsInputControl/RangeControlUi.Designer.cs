namespace ACT20MParameterInput.LimitsInputControl
{
    partial class RangeControlUi
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Vom Komponenten-Designer generierter Code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit einem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RangeControlUi));
            this.gbLimits = new System.Windows.Forms.GroupBox();
            this.stateIconHigh = new SydaRio.DtmManager.DtmUi.WinFormsControls.ParameterStateIcon();
            this.stateIconLow = new SydaRio.DtmManager.DtmUi.WinFormsControls.ParameterStateIcon();
            this.lblUnitHighLimit = new System.Windows.Forms.Label();
            this.textHighLimit = new System.Windows.Forms.TextBox();
            this.lblHighLimit = new System.Windows.Forms.Label();
            this.lblUnitLowLimit = new System.Windows.Forms.Label();
            this.textLowLimit = new System.Windows.Forms.TextBox();
            this.lblLowLimit = new System.Windows.Forms.Label();
            this.gbLimits.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stateIconHigh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateIconLow)).BeginInit();
            this.SuspendLayout();
            // 
            // gbLimits
            // 
            this.gbLimits.Controls.Add(this.stateIconHigh);
            this.gbLimits.Controls.Add(this.stateIconLow);
            this.gbLimits.Controls.Add(this.lblUnitHighLimit);
            this.gbLimits.Controls.Add(this.textHighLimit);
            this.gbLimits.Controls.Add(this.lblHighLimit);
            this.gbLimits.Controls.Add(this.lblUnitLowLimit);
            this.gbLimits.Controls.Add(this.textLowLimit);
            this.gbLimits.Controls.Add(this.lblLowLimit);
            this.gbLimits.Location = new System.Drawing.Point(3, 3);
            this.gbLimits.Name = "gbLimits";
            this.gbLimits.Size = new System.Drawing.Size(210, 93);
            this.gbLimits.TabIndex = 7;
            this.gbLimits.TabStop = false;
            this.gbLimits.Text = "Limits";
            // 
            // stateIconHigh
            // 
            this.stateIconHigh.Image = ((System.Drawing.Image)(resources.GetObject("stateIconHigh.Image")));
            this.stateIconHigh.Location = new System.Drawing.Point(47, 57);
            this.stateIconHigh.Margin = new System.Windows.Forms.Padding(0);
            this.stateIconHigh.Name = "stateIconHigh";
            this.stateIconHigh.Size = new System.Drawing.Size(20, 20);
            this.stateIconHigh.State = SydaRio.DtmManager.DtmUi.ViewModel.ParameterState.Neutral;
            this.stateIconHigh.StateMessage = "";
            this.stateIconHigh.TabIndex = 7;
            this.stateIconHigh.TabStop = false;
            // 
            // stateIconLow
            // 
            this.stateIconLow.Image = ((System.Drawing.Image)(resources.GetObject("stateIconLow.Image")));
            this.stateIconLow.Location = new System.Drawing.Point(47, 24);
            this.stateIconLow.Margin = new System.Windows.Forms.Padding(0);
            this.stateIconLow.Name = "stateIconLow";
            this.stateIconLow.Size = new System.Drawing.Size(20, 20);
            this.stateIconLow.State = SydaRio.DtmManager.DtmUi.ViewModel.ParameterState.Neutral;
            this.stateIconLow.StateMessage = "";
            this.stateIconLow.TabIndex = 6;
            this.stateIconLow.TabStop = false;
            // 
            // lblUnitHighLimit
            // 
            this.lblUnitHighLimit.AutoSize = true;
            this.lblUnitHighLimit.Location = new System.Drawing.Point(156, 61);
            this.lblUnitHighLimit.Name = "lblUnitHighLimit";
            this.lblUnitHighLimit.Size = new System.Drawing.Size(24, 13);
            this.lblUnitHighLimit.TabIndex = 5;
            this.lblUnitHighLimit.Text = "[°C]";
            // 
            // textHighLimit
            // 
            this.textHighLimit.Location = new System.Drawing.Point(73, 57);
            this.textHighLimit.Name = "textHighLimit";
            this.textHighLimit.Size = new System.Drawing.Size(80, 20);
            this.textHighLimit.TabIndex = 4;
            this.textHighLimit.TextChanged += new System.EventHandler(this.textHighLimit_TextChanged);
            // 
            // lblHighLimit
            // 
            this.lblHighLimit.AutoSize = true;
            this.lblHighLimit.Location = new System.Drawing.Point(15, 61);
            this.lblHighLimit.Name = "lblHighLimit";
            this.lblHighLimit.Size = new System.Drawing.Size(32, 13);
            this.lblHighLimit.TabIndex = 3;
            this.lblHighLimit.Text = "High:";
            // 
            // lblUnitLowLimit
            // 
            this.lblUnitLowLimit.AutoSize = true;
            this.lblUnitLowLimit.Location = new System.Drawing.Point(156, 28);
            this.lblUnitLowLimit.Name = "lblUnitLowLimit";
            this.lblUnitLowLimit.Size = new System.Drawing.Size(24, 13);
            this.lblUnitLowLimit.TabIndex = 2;
            this.lblUnitLowLimit.Text = "[°C]";
            // 
            // textLowLimit
            // 
            this.textLowLimit.Location = new System.Drawing.Point(73, 24);
            this.textLowLimit.Name = "textLowLimit";
            this.textLowLimit.Size = new System.Drawing.Size(80, 20);
            this.textLowLimit.TabIndex = 1;
            this.textLowLimit.TextChanged += new System.EventHandler(this.textLowLimit_TextChanged);
            // 
            // lblLowLimit
            // 
            this.lblLowLimit.AutoSize = true;
            this.lblLowLimit.Location = new System.Drawing.Point(15, 28);
            this.lblLowLimit.Name = "lblLowLimit";
            this.lblLowLimit.Size = new System.Drawing.Size(30, 13);
            this.lblLowLimit.TabIndex = 0;
            this.lblLowLimit.Text = "Low:";
            // 
            // RangeControlUi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.gbLimits);
            this.Name = "RangeControlUi";
            this.Size = new System.Drawing.Size(215, 99);
            this.Resize += new System.EventHandler(this.LimitsInputUserControlUi_Resize);
            this.gbLimits.ResumeLayout(false);
            this.gbLimits.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stateIconHigh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateIconLow)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.GroupBox gbLimits;
        private System.Windows.Forms.Label lblUnitHighLimit;
        private System.Windows.Forms.TextBox textHighLimit;
        private System.Windows.Forms.Label lblHighLimit;
        private System.Windows.Forms.Label lblUnitLowLimit;
        private System.Windows.Forms.TextBox textLowLimit;
        private System.Windows.Forms.Label lblLowLimit;
        private SydaRio.DtmManager.DtmUi.WinFormsControls.ParameterStateIcon stateIconLow;
        private SydaRio.DtmManager.DtmUi.WinFormsControls.ParameterStateIcon stateIconHigh;
    }
}
