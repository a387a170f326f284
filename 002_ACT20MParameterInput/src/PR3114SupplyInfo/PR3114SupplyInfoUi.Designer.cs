namespace ACT20MParameterInput.PR3114SupplyInfo {
    partial class PR3114SupplyInfoUi {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.toolTipController = new System.Windows.Forms.ToolTip(this.components);
            this.gbSupplyTerminals = new System.Windows.Forms.GroupBox();
            this.picBoxSupplyTerminals = new System.Windows.Forms.PictureBox();
            this.gbSupplyTerminals.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxSupplyTerminals)).BeginInit();
            this.SuspendLayout();
            // 
            // gbSupplyTerminals
            // 
            this.gbSupplyTerminals.Controls.Add(this.picBoxSupplyTerminals);
            this.gbSupplyTerminals.Location = new System.Drawing.Point(15, 13);
            this.gbSupplyTerminals.Name = "gbSupplyTerminals";
            this.gbSupplyTerminals.Size = new System.Drawing.Size(399, 265);
            this.gbSupplyTerminals.TabIndex = 0;
            this.gbSupplyTerminals.TabStop = false;
            this.gbSupplyTerminals.Text = "Terminals";
            // 
            // picBoxSupplyTerminals
            // 
            this.picBoxSupplyTerminals.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picBoxSupplyTerminals.Image = ACT20MParameterInput.Properties.Resources.terminalsSupply_en;
            this.picBoxSupplyTerminals.Location = new System.Drawing.Point(3, 16);
            this.picBoxSupplyTerminals.Name = "picBoxSupplyTerminals";
            this.picBoxSupplyTerminals.Size = new System.Drawing.Size(393, 246);
            this.picBoxSupplyTerminals.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picBoxSupplyTerminals.TabIndex = 0;
            this.picBoxSupplyTerminals.TabStop = false;
            // 
            // PR3114SupplyInfoUi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Controls.Add(this.gbSupplyTerminals);
            this.Name = "PR3114SupplyInfoUi";
            this.Size = new System.Drawing.Size(435, 302);
            this.gbSupplyTerminals.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxSupplyTerminals)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.ToolTip toolTipController;
        private System.Windows.Forms.GroupBox gbSupplyTerminals;
        private System.Windows.Forms.PictureBox picBoxSupplyTerminals;
    }
}
