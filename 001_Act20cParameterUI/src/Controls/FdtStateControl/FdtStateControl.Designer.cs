using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace Act20cParameterUI.Controls.FdtStateControl
{
    partial class FdtStateControl
    {
        private System.ComponentModel.IContainer components = null;
        private PictureBox stateImg;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.stateImg = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.stateImg)).BeginInit();
            this.SuspendLayout();

            // stateImg
            this.stateImg.Location = new System.Drawing.Point(179, 0);
            this.stateImg.Name = "stateImg";
            this.stateImg.Size = new System.Drawing.Size(22, 20);
            this.stateImg.TabIndex = 4;
            this.stateImg.TabStop = false;

            // FdtStateControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.stateImg);
            this.Name = "FdtStateControl";
            this.Size = new System.Drawing.Size(204, 20);

            this.Controls.SetChildIndex(this.stateImg, 0);

            ((System.ComponentModel.ISupportInitialize)(this.stateImg)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
