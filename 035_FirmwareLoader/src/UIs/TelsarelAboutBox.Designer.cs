namespace Firmware_Loader.UIs
{
    partial class TelsarelAboutBox
    {
        private void InitializeComponent()
        {
            this.PictureLogo = new System.Windows.Forms.PictureBox();
            this.LabelProduct = new System.Windows.Forms.Label();
            this.LabelVersion = new System.Windows.Forms.Label();
            this.LabelCompany = new System.Windows.Forms.Label();
            this.TextDescription = new System.Windows.Forms.TextBox();
            this.ButtonOk = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.PictureLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // PictureLogo
            // 
            this.PictureLogo.Location = new System.Drawing.Point(12, 12);
            this.PictureLogo.Name = "PictureLogo";
            this.PictureLogo.Size = new System.Drawing.Size(120, 120);
            this.PictureLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // LabelProduct
            // 
            this.LabelProduct.Location = new System.Drawing.Point(144, 12);
            this.LabelProduct.Name = "LabelProduct";
            this.LabelProduct.Size = new System.Drawing.Size(260, 17);
            // 
            // LabelVersion
            // 
            this.LabelVersion.Location = new System.Drawing.Point(144, 38);
            this.LabelVersion.Name = "LabelVersion";
            this.LabelVersion.Size = new System.Drawing.Size(260, 17);
            // 
            // LabelCompany
            // 
            this.LabelCompany.Location = new System.Drawing.Point(144, 64);
            this.LabelCompany.Name = "LabelCompany";
            this.LabelCompany.Size = new System.Drawing.Size(260, 17);
            // 
            // TextDescription
            // 
            this.TextDescription.Location = new System.Drawing.Point(144, 90);
            this.TextDescription.Multiline = true;
            this.TextDescription.Name = "TextDescription";
            this.TextDescription.ReadOnly = true;
            this.TextDescription.Size = new System.Drawing.Size(260, 70);
            this.TextDescription.TabStop = false;
            // 
            // ButtonOk
            // 
            this.ButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOk.Location = new System.Drawing.Point(329, 170);
            this.ButtonOk.Name = "ButtonOk";
            this.ButtonOk.Size = new System.Drawing.Size(75, 23);
            this.ButtonOk.TabIndex = 0;
            this.ButtonOk.Text = "OK";
            // 
            // TelsarelAboutBox
            // 
            this.AcceptButton = this.ButtonOk;
            this.CancelButton = this.ButtonOk;
            this.ClientSize = new System.Drawing.Size(416, 205);
            this.Controls.Add(this.PictureLogo);
            this.Controls.Add(this.LabelProduct);
            this.Controls.Add(this.LabelVersion);
            this.Controls.Add(this.LabelCompany);
            this.Controls.Add(this.TextDescription);
            this.Controls.Add(this.ButtonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TelsarelAboutBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.PictureLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox PictureLogo;
        private System.Windows.Forms.Label LabelProduct;
        private System.Windows.Forms.Label LabelVersion;
        private System.Windows.Forms.Label LabelCompany;
        private System.Windows.Forms.TextBox TextDescription;
        private System.Windows.Forms.Button ButtonOk;
    }
}
