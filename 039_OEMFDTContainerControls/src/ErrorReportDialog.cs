/*
 * Modal yes/no dialog whose result decides whether an error report goes out: the Send handler sets
 * DialogResult.OK and closes, and the Cancel handler sets Cancel and closes. Layout, text and
 * images are read from the form's resources in InitializeComponent, so visible wording is changed
 * there. The cancel button is both AcceptButton and CancelButton and the control box is hidden, so
 * Enter and Esc give Cancel and only clicking Send gives OK. Reporter.Send shows this form and, on
 * OK, passes its two hosted MAPI controls to its mail routine.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace OEMFDTContainer.Controls
{
#region namespace declaration

	/// <summary>
	/// Dialog asking the user whether an error report should be sent.
	/// </summary>
	public class ErrorReportDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox gbHeader;
		private System.Windows.Forms.PictureBox pbLogo;
		private System.Windows.Forms.Label lblHeader;
		private System.Windows.Forms.Label lblMiddle;
		private System.Windows.Forms.Label lblTellMM;
		internal System.Windows.Forms.Button sendButton;
		internal System.Windows.Forms.Button cancelButton;
		internal System.Windows.Forms.Label lblProblemReport;
		/// <summary>
		/// These are internal so Reporter can sign on, compose and send through them while the form
		/// is still undisposed inside its using block.
		/// </summary>
		internal AxMSMAPI.AxMAPIMessages axMAPIMessage;
		internal AxMSMAPI.AxMAPISession axMAPISession;
        private System.ComponentModel.IContainer components;

		public ErrorReportDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region event handling

		/// <summary>
		/// The handler for click events on the Send button. 
		/// It sets the dialog result to a positive value and 
		/// closes the currently visible error report dialog.
		/// </summary>
		/// <param name="sender">The reference to the sender object that issued the event</param>
		/// <param name="e">The event data that contains all event information</param>
		private void HandleClickEventSendButton(Object sender, EventArgs e)
		{
			//
			// set DialogResult to OK
			//
			DialogResult = DialogResult.OK;
			//
			// close dialog
			//
			Close();
		}
		/// <summary>
		/// The handler for click events on the Cancel button. 
		/// It sets the dialog result to a negative value and 
		/// closes the currently visible error report dialog.
		/// </summary>
		/// <param name="sender">The reference to the sender object that issued the event</param>
		/// <param name="e">The event data that contains all event information</param>
		private void HandleClickEventCancelButton(Object sender, EventArgs e)
		{
			//
			// set DialogResult to Cancel
			//
			DialogResult = DialogResult.Cancel;
			//
			// close dialog
			//
			Close();
		}

		#endregion

		#region Windows Form Designer generated code
        /// <summary>
        /// The BeginInit and EndInit calls bracket the ActiveX setup so each OcxState is applied
        /// before the controls finish initializing.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ErrorReportDialog));
            this.sendButton = new System.Windows.Forms.Button();
            this.lblProblemReport = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.gbHeader = new System.Windows.Forms.GroupBox();
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.lblHeader = new System.Windows.Forms.Label();
            this.lblMiddle = new System.Windows.Forms.Label();
            this.lblTellMM = new System.Windows.Forms.Label();
            this.axMAPIMessage = new AxMSMAPI.AxMAPIMessages();
            this.axMAPISession = new AxMSMAPI.AxMAPISession();
            this.gbHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axMAPIMessage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axMAPISession)).BeginInit();
            this.SuspendLayout();
            // 
            // sendButton
            // 
            this.sendButton.AccessibleDescription = resources.GetString("sendButton.AccessibleDescription");
            this.sendButton.AccessibleName = resources.GetString("sendButton.AccessibleName");
            this.sendButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("sendButton.Anchor")));
            this.sendButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sendButton.BackgroundImage")));
            this.sendButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("sendButton.Dock")));
            this.sendButton.Enabled = ((bool)(resources.GetObject("sendButton.Enabled")));
            this.sendButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("sendButton.FlatStyle")));
            this.sendButton.Font = ((System.Drawing.Font)(resources.GetObject("sendButton.Font")));
            this.sendButton.Image = ((System.Drawing.Image)(resources.GetObject("sendButton.Image")));
            this.sendButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("sendButton.ImageAlign")));
            this.sendButton.ImageIndex = ((int)(resources.GetObject("sendButton.ImageIndex")));
            this.sendButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("sendButton.ImeMode")));
            this.sendButton.Location = ((System.Drawing.Point)(resources.GetObject("sendButton.Location")));
            this.sendButton.Name = "sendButton";
            this.sendButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("sendButton.RightToLeft")));
            this.sendButton.Size = ((System.Drawing.Size)(resources.GetObject("sendButton.Size")));
            this.sendButton.TabIndex = ((int)(resources.GetObject("sendButton.TabIndex")));
            this.sendButton.Text = resources.GetString("sendButton.Text");
            this.sendButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("sendButton.TextAlign")));
            this.sendButton.Visible = ((bool)(resources.GetObject("sendButton.Visible")));
            this.sendButton.Click += new System.EventHandler(this.HandleClickEventSendButton);
            // 
            // lblProblemReport
            // 
            this.lblProblemReport.AccessibleDescription = resources.GetString("lblProblemReport.AccessibleDescription");
            this.lblProblemReport.AccessibleName = resources.GetString("lblProblemReport.AccessibleName");
            this.lblProblemReport.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblProblemReport.Anchor")));
            this.lblProblemReport.AutoSize = ((bool)(resources.GetObject("lblProblemReport.AutoSize")));
            this.lblProblemReport.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblProblemReport.Dock")));
            this.lblProblemReport.Enabled = ((bool)(resources.GetObject("lblProblemReport.Enabled")));
            this.lblProblemReport.Font = ((System.Drawing.Font)(resources.GetObject("lblProblemReport.Font")));
            this.lblProblemReport.Image = ((System.Drawing.Image)(resources.GetObject("lblProblemReport.Image")));
            this.lblProblemReport.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblProblemReport.ImageAlign")));
            this.lblProblemReport.ImageIndex = ((int)(resources.GetObject("lblProblemReport.ImageIndex")));
            this.lblProblemReport.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblProblemReport.ImeMode")));
            this.lblProblemReport.Location = ((System.Drawing.Point)(resources.GetObject("lblProblemReport.Location")));
            this.lblProblemReport.Name = "lblProblemReport";
            this.lblProblemReport.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblProblemReport.RightToLeft")));
            this.lblProblemReport.Size = ((System.Drawing.Size)(resources.GetObject("lblProblemReport.Size")));
            this.lblProblemReport.TabIndex = ((int)(resources.GetObject("lblProblemReport.TabIndex")));
            this.lblProblemReport.Text = resources.GetString("lblProblemReport.Text");
            this.lblProblemReport.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblProblemReport.TextAlign")));
            this.lblProblemReport.Visible = ((bool)(resources.GetObject("lblProblemReport.Visible")));
            // 
            // cancelButton
            // 
            this.cancelButton.AccessibleDescription = resources.GetString("cancelButton.AccessibleDescription");
            this.cancelButton.AccessibleName = resources.GetString("cancelButton.AccessibleName");
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cancelButton.Anchor")));
            this.cancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.BackgroundImage")));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cancelButton.Dock")));
            this.cancelButton.Enabled = ((bool)(resources.GetObject("cancelButton.Enabled")));
            this.cancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("cancelButton.FlatStyle")));
            this.cancelButton.Font = ((System.Drawing.Font)(resources.GetObject("cancelButton.Font")));
            this.cancelButton.Image = ((System.Drawing.Image)(resources.GetObject("cancelButton.Image")));
            this.cancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cancelButton.ImageAlign")));
            this.cancelButton.ImageIndex = ((int)(resources.GetObject("cancelButton.ImageIndex")));
            this.cancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cancelButton.ImeMode")));
            this.cancelButton.Location = ((System.Drawing.Point)(resources.GetObject("cancelButton.Location")));
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cancelButton.RightToLeft")));
            this.cancelButton.Size = ((System.Drawing.Size)(resources.GetObject("cancelButton.Size")));
            this.cancelButton.TabIndex = ((int)(resources.GetObject("cancelButton.TabIndex")));
            this.cancelButton.Text = resources.GetString("cancelButton.Text");
            this.cancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cancelButton.TextAlign")));
            this.cancelButton.Visible = ((bool)(resources.GetObject("cancelButton.Visible")));
            this.cancelButton.Click += new System.EventHandler(this.HandleClickEventCancelButton);
            // 
            // gbHeader
            // 
            this.gbHeader.AccessibleDescription = resources.GetString("gbHeader.AccessibleDescription");
            this.gbHeader.AccessibleName = resources.GetString("gbHeader.AccessibleName");
            this.gbHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gbHeader.Anchor")));
            this.gbHeader.BackColor = System.Drawing.SystemColors.Window;
            this.gbHeader.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gbHeader.BackgroundImage")));
            this.gbHeader.Controls.Add(this.pbLogo);
            this.gbHeader.Controls.Add(this.lblHeader);
            this.gbHeader.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gbHeader.Dock")));
            this.gbHeader.Enabled = ((bool)(resources.GetObject("gbHeader.Enabled")));
            this.gbHeader.Font = ((System.Drawing.Font)(resources.GetObject("gbHeader.Font")));
            this.gbHeader.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gbHeader.ImeMode")));
            this.gbHeader.Location = ((System.Drawing.Point)(resources.GetObject("gbHeader.Location")));
            this.gbHeader.Name = "gbHeader";
            this.gbHeader.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gbHeader.RightToLeft")));
            this.gbHeader.Size = ((System.Drawing.Size)(resources.GetObject("gbHeader.Size")));
            this.gbHeader.TabIndex = ((int)(resources.GetObject("gbHeader.TabIndex")));
            this.gbHeader.TabStop = false;
            this.gbHeader.Text = resources.GetString("gbHeader.Text");
            this.gbHeader.Visible = ((bool)(resources.GetObject("gbHeader.Visible")));
            // 
            // pbLogo
            // 
            this.pbLogo.AccessibleDescription = resources.GetString("pbLogo.AccessibleDescription");
            this.pbLogo.AccessibleName = resources.GetString("pbLogo.AccessibleName");
            this.pbLogo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pbLogo.Anchor")));
            this.pbLogo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbLogo.BackgroundImage")));
            this.pbLogo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pbLogo.Dock")));
            this.pbLogo.Enabled = ((bool)(resources.GetObject("pbLogo.Enabled")));
            this.pbLogo.Font = ((System.Drawing.Font)(resources.GetObject("pbLogo.Font")));
            this.pbLogo.Image = ((System.Drawing.Image)(resources.GetObject("pbLogo.Image")));
            this.pbLogo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pbLogo.ImeMode")));
            this.pbLogo.Location = ((System.Drawing.Point)(resources.GetObject("pbLogo.Location")));
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pbLogo.RightToLeft")));
            this.pbLogo.Size = ((System.Drawing.Size)(resources.GetObject("pbLogo.Size")));
            this.pbLogo.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pbLogo.SizeMode")));
            this.pbLogo.TabIndex = ((int)(resources.GetObject("pbLogo.TabIndex")));
            this.pbLogo.TabStop = false;
            this.pbLogo.Text = resources.GetString("pbLogo.Text");
            this.pbLogo.Visible = ((bool)(resources.GetObject("pbLogo.Visible")));
            // 
            // lblHeader
            // 
            this.lblHeader.AccessibleDescription = resources.GetString("lblHeader.AccessibleDescription");
            this.lblHeader.AccessibleName = resources.GetString("lblHeader.AccessibleName");
            this.lblHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblHeader.Anchor")));
            this.lblHeader.AutoSize = ((bool)(resources.GetObject("lblHeader.AutoSize")));
            this.lblHeader.BackColor = System.Drawing.SystemColors.Window;
            this.lblHeader.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblHeader.Dock")));
            this.lblHeader.Enabled = ((bool)(resources.GetObject("lblHeader.Enabled")));
            this.lblHeader.Font = ((System.Drawing.Font)(resources.GetObject("lblHeader.Font")));
            this.lblHeader.Image = ((System.Drawing.Image)(resources.GetObject("lblHeader.Image")));
            this.lblHeader.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblHeader.ImageAlign")));
            this.lblHeader.ImageIndex = ((int)(resources.GetObject("lblHeader.ImageIndex")));
            this.lblHeader.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblHeader.ImeMode")));
            this.lblHeader.Location = ((System.Drawing.Point)(resources.GetObject("lblHeader.Location")));
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblHeader.RightToLeft")));
            this.lblHeader.Size = ((System.Drawing.Size)(resources.GetObject("lblHeader.Size")));
            this.lblHeader.TabIndex = ((int)(resources.GetObject("lblHeader.TabIndex")));
            this.lblHeader.Text = resources.GetString("lblHeader.Text");
            this.lblHeader.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblHeader.TextAlign")));
            this.lblHeader.Visible = ((bool)(resources.GetObject("lblHeader.Visible")));
            // 
            // lblMiddle
            // 
            this.lblMiddle.AccessibleDescription = resources.GetString("lblMiddle.AccessibleDescription");
            this.lblMiddle.AccessibleName = resources.GetString("lblMiddle.AccessibleName");
            this.lblMiddle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblMiddle.Anchor")));
            this.lblMiddle.AutoSize = ((bool)(resources.GetObject("lblMiddle.AutoSize")));
            this.lblMiddle.BackColor = System.Drawing.SystemColors.Control;
            this.lblMiddle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblMiddle.Dock")));
            this.lblMiddle.Enabled = ((bool)(resources.GetObject("lblMiddle.Enabled")));
            this.lblMiddle.Font = ((System.Drawing.Font)(resources.GetObject("lblMiddle.Font")));
            this.lblMiddle.Image = ((System.Drawing.Image)(resources.GetObject("lblMiddle.Image")));
            this.lblMiddle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblMiddle.ImageAlign")));
            this.lblMiddle.ImageIndex = ((int)(resources.GetObject("lblMiddle.ImageIndex")));
            this.lblMiddle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblMiddle.ImeMode")));
            this.lblMiddle.Location = ((System.Drawing.Point)(resources.GetObject("lblMiddle.Location")));
            this.lblMiddle.Name = "lblMiddle";
            this.lblMiddle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblMiddle.RightToLeft")));
            this.lblMiddle.Size = ((System.Drawing.Size)(resources.GetObject("lblMiddle.Size")));
            this.lblMiddle.TabIndex = ((int)(resources.GetObject("lblMiddle.TabIndex")));
            this.lblMiddle.Text = resources.GetString("lblMiddle.Text");
            this.lblMiddle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblMiddle.TextAlign")));
            this.lblMiddle.Visible = ((bool)(resources.GetObject("lblMiddle.Visible")));
            // 
            // lblTellMM
            // 
            this.lblTellMM.AccessibleDescription = resources.GetString("lblTellMM.AccessibleDescription");
            this.lblTellMM.AccessibleName = resources.GetString("lblTellMM.AccessibleName");
            this.lblTellMM.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblTellMM.Anchor")));
            this.lblTellMM.AutoSize = ((bool)(resources.GetObject("lblTellMM.AutoSize")));
            this.lblTellMM.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblTellMM.Dock")));
            this.lblTellMM.Enabled = ((bool)(resources.GetObject("lblTellMM.Enabled")));
            this.lblTellMM.Font = ((System.Drawing.Font)(resources.GetObject("lblTellMM.Font")));
            this.lblTellMM.Image = ((System.Drawing.Image)(resources.GetObject("lblTellMM.Image")));
            this.lblTellMM.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTellMM.ImageAlign")));
            this.lblTellMM.ImageIndex = ((int)(resources.GetObject("lblTellMM.ImageIndex")));
            this.lblTellMM.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblTellMM.ImeMode")));
            this.lblTellMM.Location = ((System.Drawing.Point)(resources.GetObject("lblTellMM.Location")));
            this.lblTellMM.Name = "lblTellMM";
            this.lblTellMM.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblTellMM.RightToLeft")));
            this.lblTellMM.Size = ((System.Drawing.Size)(resources.GetObject("lblTellMM.Size")));
            this.lblTellMM.TabIndex = ((int)(resources.GetObject("lblTellMM.TabIndex")));
            this.lblTellMM.Text = resources.GetString("lblTellMM.Text");
            this.lblTellMM.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTellMM.TextAlign")));
            this.lblTellMM.Visible = ((bool)(resources.GetObject("lblTellMM.Visible")));
            // 
            // axMAPIMessage
            // 
            this.axMAPIMessage.AccessibleDescription = resources.GetString("axMAPIMessage.AccessibleDescription");
            this.axMAPIMessage.AccessibleName = resources.GetString("axMAPIMessage.AccessibleName");
            this.axMAPIMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("axMAPIMessage.Anchor")));
            this.axMAPIMessage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("axMAPIMessage.BackgroundImage")));
            this.axMAPIMessage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("axMAPIMessage.Dock")));
            this.axMAPIMessage.Enabled = ((bool)(resources.GetObject("axMAPIMessage.Enabled")));
            this.axMAPIMessage.Font = ((System.Drawing.Font)(resources.GetObject("axMAPIMessage.Font")));
            this.axMAPIMessage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("axMAPIMessage.ImeMode")));
            this.axMAPIMessage.Location = ((System.Drawing.Point)(resources.GetObject("axMAPIMessage.Location")));
            this.axMAPIMessage.Name = "axMAPIMessage";
            this.axMAPIMessage.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axMAPIMessage.OcxState")));
            this.axMAPIMessage.RightToLeft = ((bool)(resources.GetObject("axMAPIMessage.RightToLeft")));
            this.axMAPIMessage.Size = ((System.Drawing.Size)(resources.GetObject("axMAPIMessage.Size")));
            this.axMAPIMessage.TabIndex = ((int)(resources.GetObject("axMAPIMessage.TabIndex")));
            this.axMAPIMessage.Text = resources.GetString("axMAPIMessage.Text");
            this.axMAPIMessage.Visible = ((bool)(resources.GetObject("axMAPIMessage.Visible")));
            // 
            // axMAPISession
            // 
            this.axMAPISession.AccessibleDescription = resources.GetString("axMAPISession.AccessibleDescription");
            this.axMAPISession.AccessibleName = resources.GetString("axMAPISession.AccessibleName");
            this.axMAPISession.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("axMAPISession.Anchor")));
            this.axMAPISession.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("axMAPISession.BackgroundImage")));
            this.axMAPISession.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("axMAPISession.Dock")));
            this.axMAPISession.Enabled = ((bool)(resources.GetObject("axMAPISession.Enabled")));
            this.axMAPISession.Font = ((System.Drawing.Font)(resources.GetObject("axMAPISession.Font")));
            this.axMAPISession.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("axMAPISession.ImeMode")));
            this.axMAPISession.Location = ((System.Drawing.Point)(resources.GetObject("axMAPISession.Location")));
            this.axMAPISession.Name = "axMAPISession";
            this.axMAPISession.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axMAPISession.OcxState")));
            this.axMAPISession.RightToLeft = ((bool)(resources.GetObject("axMAPISession.RightToLeft")));
            this.axMAPISession.Size = ((System.Drawing.Size)(resources.GetObject("axMAPISession.Size")));
            this.axMAPISession.TabIndex = ((int)(resources.GetObject("axMAPISession.TabIndex")));
            this.axMAPISession.Text = resources.GetString("axMAPISession.Text");
            this.axMAPISession.Visible = ((bool)(resources.GetObject("axMAPISession.Visible")));
            // 
            // ErrorReportDialog
            // 
            this.AcceptButton = this.cancelButton;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.cancelButton;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.ControlBox = false;
            this.Controls.Add(this.lblTellMM);
            this.Controls.Add(this.lblMiddle);
            this.Controls.Add(this.gbHeader);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.lblProblemReport);
            this.Controls.Add(this.sendButton);
            this.Controls.Add(this.axMAPIMessage);
            this.Controls.Add(this.axMAPISession);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "ErrorReportDialog";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.gbHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axMAPIMessage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axMAPISession)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion	
		#region destructor
		/// <summary>
		/// Releases the resources used by the dialog.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on explicit disposal, not from the finalizer
			// path.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion
	}

#endregion
}
