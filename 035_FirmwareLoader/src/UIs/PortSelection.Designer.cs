namespace Firmware_Loader.UIs
{
    partial class PortSelection
    {
        private void InitializeComponent()
        {
            this.LabelText = new System.Windows.Forms.Label();
            this.ComboPorts = new System.Windows.Forms.ComboBox();
            this.ButtonOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LabelText
            // 
            this.LabelText.Location = new System.Drawing.Point(12, 9);
            this.LabelText.Name = "LabelText";
            this.LabelText.Size = new System.Drawing.Size(290, 42);
            // 
            // ComboPorts
            // 
            this.ComboPorts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboPorts.Location = new System.Drawing.Point(12, 56);
            this.ComboPorts.Name = "ComboPorts";
            this.ComboPorts.Size = new System.Drawing.Size(200, 21);
            this.ComboPorts.TabIndex = 0;
            // 
            // ButtonOk
            // 
            this.ButtonOk.Location = new System.Drawing.Point(227, 55);
            this.ButtonOk.Name = "ButtonOk";
            this.ButtonOk.Size = new System.Drawing.Size(75, 23);
            this.ButtonOk.TabIndex = 1;
            this.ButtonOk.Text = "OK";
            this.ButtonOk.Click += new System.EventHandler(this.ButtonOk_Click);
            // 
            // PortSelection
            // 
            this.AcceptButton = this.ButtonOk;
            this.ClientSize = new System.Drawing.Size(314, 90);
            this.Controls.Add(this.LabelText);
            this.Controls.Add(this.ComboPorts);
            this.Controls.Add(this.ButtonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PortSelection";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select port";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label LabelText;
        private System.Windows.Forms.ComboBox ComboPorts;
        private System.Windows.Forms.Button ButtonOk;
    }
}
