/*
 * Modal dialog that asks the user whether to send, restore or delete a project it has found. The
 * caller sets ApplicationName, ProjectName and ShowProtectedPart, then calls this class's own
 * ShowDialog, which fills the label text and returns the chosen Results value. Each button handler
 * stores its choice and closes the form. Enter clicks Restore and Escape clicks Delete, through
 * AcceptButton and CancelButton. Closing any other way keeps the preset RESTORE.
 */
using System;
using System.Windows.Forms;
using OEMFDTContainer.Controls;

namespace OEMFDTContainer.Controls
{
	public class ProjectFoundDialog : System.Windows.Forms.Form
	{
		public enum Results {SEND, RESTORE, DELETE};

		private Results _choice;
		private string _applicationName;
		private string _projectName;
		private bool _showProtected;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Button btnRestore;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnSend;
		private System.Windows.Forms.PictureBox pbxIcon;
		private System.ComponentModel.IContainer components;
        

        /// <summary>
        /// With sendAllowed false the Send button is hidden and disabled, so SEND cannot be chosen.
        /// </summary>
        public ProjectFoundDialog(bool sendAllowed)
		{
			InitializeComponent();
			btnSend.Enabled = sendAllowed;
            btnSend.Visible = sendAllowed;
		}

		public string ApplicationName
		{
			get { return _applicationName; }
			set { _applicationName = value; }
		}

		public string ProjectName
		{
			get { return _projectName; }
			set { _projectName = value; }
		}

		public bool ShowProtectedPart
		{
			get { return _showProtected; }
			set { _showProtected = value; }
		}

		public Results ShowDialog()
		{
            string startedProtectedString = string.Empty;
            
            if(ShowProtectedPart)
            {
                startedProtectedString = UtilityManager.LoadString("ProjectFoundDialog_StartProtected");
            }

			// The label text from resources must still hold the {0}, {1} and {2} placeholders,
			// because the formatted string replaces it.
			lblMessage.Text = string.Format(lblMessage.Text, ApplicationName, ProjectName, startedProtectedString);

			// Preset so that closing through the title bar yields RESTORE.
			_choice = Results.RESTORE;
			base.ShowDialog();

			return _choice;
		}

		private void BtnSendClick(object sender, System.EventArgs e)
		{
			_choice = Results.SEND;

			Close();
		}

		private void BtnRestoreClick(object sender, System.EventArgs e)
		{
			_choice = Results.RESTORE;

			Close();
		}

		private void BtnDeleteClick(object sender, System.EventArgs e)
		{
			_choice = Results.DELETE;

			Close();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectFoundDialog));
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnRestore = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnSend = new System.Windows.Forms.Button();
            this.pbxIcon = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbxIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
            // 
            // btnRestore
            // 
            resources.ApplyResources(this.btnRestore, "btnRestore");
            this.btnRestore.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Click += new System.EventHandler(this.BtnRestoreClick);
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.AccessibleRole = System.Windows.Forms.AccessibleRole.Dialog;
            this.btnDelete.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Click += new System.EventHandler(this.BtnDeleteClick);
            // 
            // btnSend
            // 
            resources.ApplyResources(this.btnSend, "btnSend");
            this.btnSend.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSend.Name = "btnSend";
            this.btnSend.Click += new System.EventHandler(this.BtnSendClick);
            // 
            // pbxIcon
            // 
            resources.ApplyResources(this.pbxIcon, "pbxIcon");
            this.pbxIcon.AccessibleRole = System.Windows.Forms.AccessibleRole.Graphic;
            this.pbxIcon.Name = "pbxIcon";
            this.pbxIcon.TabStop = false;
            // 
            // ProjectFoundDialog
            // 
            this.AcceptButton = this.btnRestore;
            resources.ApplyResources(this, "$this");
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Dialog;
            this.CancelButton = this.btnDelete;
            this.Controls.Add(this.pbxIcon);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnRestore);
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProjectFoundDialog";
            ((System.ComponentModel.ISupportInitialize)(this.pbxIcon)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
    }
}
