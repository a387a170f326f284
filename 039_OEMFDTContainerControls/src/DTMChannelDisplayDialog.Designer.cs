using System;
using System.Windows.Forms;

namespace OEMFDTContainer.Controls
{
	/// <summary>
	/// Form presenting a list of Channels currently available for use
	/// </summary>
    public partial class DTMChannelDisplayDialog : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ListView m_channelList;
		private System.Windows.Forms.ColumnHeader channelHeader;
		private System.Windows.Forms.ColumnHeader protocolHeader;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DTMChannelDisplayDialog));
			this.btnHelp = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.m_channelList = new System.Windows.Forms.ListView();
			this.channelHeader = new System.Windows.Forms.ColumnHeader();
			this.protocolHeader = new System.Windows.Forms.ColumnHeader();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnHelp
			// 
			resources.ApplyResources(this.btnHelp, "btnHelp");
			this.btnHelp.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// btnClose
			// 
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnClose.Name = "btnClose";
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// m_channelList
			// 
			resources.ApplyResources(this.m_channelList, "m_channelList");
			this.m_channelList.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
			this.m_channelList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.channelHeader,
            this.protocolHeader});
			this.m_channelList.FullRowSelect = true;
			this.m_channelList.HideSelection = false;
			this.m_channelList.MultiSelect = false;
			this.m_channelList.Name = "m_channelList";
			this.m_channelList.UseCompatibleStateImageBehavior = false;
			this.m_channelList.View = System.Windows.Forms.View.Details;
			this.m_channelList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.channelList_KeyDown);
			this.m_channelList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.channelList_MouseDown);
			// 
			// channelHeader
			// 
			resources.ApplyResources(this.channelHeader, "channelHeader");
			// 
			// protocolHeader
			// 
			resources.ApplyResources(this.protocolHeader, "protocolHeader");
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// DTMChannelDisplayDialog
			// 
			this.AcceptButton = this.btnClose;
			resources.ApplyResources(this, "$this");
			this.AccessibleRole = System.Windows.Forms.AccessibleRole.Dialog;
			this.CancelButton = this.btnClose;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.m_channelList);
			this.Controls.Add(this.btnHelp);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "DTMChannelDisplayDialog";
			this.ShowInTaskbar = false;
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnHelpRequested);
			this.ResumeLayout(false);

		}
		#endregion

    }
}
