using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.WinFormsControls;

namespace ACT20MParameterInput.ListBoxControl
{
    partial class ListBoxControlUi
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private GroupBox gbGroup;
        private Label lblUnit;
        private Label lblLabel;
        private ParameterStateIcon stateIcon;
        private ComboBox cbListbox;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListBoxControlUi));
            this.gbGroup = new System.Windows.Forms.GroupBox();
            this.cbListbox = new System.Windows.Forms.ComboBox();
            this.stateIcon = new SydaRio.DtmManager.DtmUi.WinFormsControls.ParameterStateIcon();
            this.lblUnit = new System.Windows.Forms.Label();
            this.lblLabel = new System.Windows.Forms.Label();
            this.gbGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stateIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // gbGroup
            // 
            this.gbGroup.Controls.Add(this.cbListbox);
            this.gbGroup.Controls.Add(this.stateIcon);
            this.gbGroup.Controls.Add(this.lblUnit);
            this.gbGroup.Controls.Add(this.lblLabel);
            this.gbGroup.Location = new System.Drawing.Point(3, 0);
            this.gbGroup.Name = "gbGroup";
            this.gbGroup.Size = new System.Drawing.Size(216, 73);
            this.gbGroup.TabIndex = 7;
            this.gbGroup.TabStop = false;
            this.gbGroup.Text = "Group";
            // 
            // cbListbox
            // 
            this.cbListbox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbListbox.FormattingEnabled = true;
            this.cbListbox.Items.AddRange(new object[] {
            "item 1",
            "item 2",
            "item 3"});
            this.cbListbox.Location = new System.Drawing.Point(88, 26);
            this.cbListbox.Name = "cbListbox";
            this.cbListbox.Size = new System.Drawing.Size(88, 21);
            this.cbListbox.TabIndex = 7;
            // 
            // stateIcon
            // 
            this.stateIcon.Image = ((System.Drawing.Image)(resources.GetObject("stateIcon.Image")));
            this.stateIcon.Location = new System.Drawing.Point(60, 26);
            this.stateIcon.Margin = new System.Windows.Forms.Padding(0);
            this.stateIcon.Name = "stateIcon";
            this.stateIcon.Size = new System.Drawing.Size(20, 20);
            this.stateIcon.State = SydaRio.DtmManager.DtmUi.ViewModel.ParameterState.Neutral;
            this.stateIcon.StateMessage = "";
            this.stateIcon.TabIndex = 6;
            this.stateIcon.TabStop = false;
            // 
            // lblUnit
            // 
            this.lblUnit.AutoSize = true;
            this.lblUnit.Location = new System.Drawing.Point(184, 30);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(19, 13);
            this.lblUnit.TabIndex = 2;
            this.lblUnit.Text = "[?]";
            // 
            // lblLabel
            // 
            this.lblLabel.AutoSize = true;
            this.lblLabel.Location = new System.Drawing.Point(16, 30);
            this.lblLabel.Name = "lblLabel";
            this.lblLabel.Size = new System.Drawing.Size(36, 13);
            this.lblLabel.TabIndex = 0;
            this.lblLabel.Text = "Label:";
            // 
            // ListBoxControlUi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.gbGroup);
            this.Name = "ListBoxControlUi";
            this.Size = new System.Drawing.Size(225, 78);
            this.Resize += new System.EventHandler(this.ListBoxControlUi_Resize);
            this.gbGroup.ResumeLayout(false);
            this.gbGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stateIcon)).EndInit();
            this.ResumeLayout(false);

        }



        #endregion
    }
}
