/*
 * Shows progress for a DTM operation. Initialize sets the caption and DTM ID and stores the cancel
 * callback, then UpdateProgress may be called from any thread to refresh the message and bar. The
 * Cancel button works only when a callback was given, and the close button is suppressed, so
 * cancelling goes through that callback.
 */
using System;
using System.Windows.Forms;

using Fdt;

namespace OEMFDTContainer.Controls.Project_View
{
    public class ProgressDialog : Form, Fdt.Frame.Ui.IProgressUi
    {
        private const int CP_NOCLOSE_BUTTON = 0x200;

        private System.ComponentModel.IContainer components = null;
        private Label _lblCaption;
        private Label _lblMessage;
        private ProgressBar _progressBar;
        private Button _btnCancel;

        public ProgressDialog()
        {
            InitializeComponent();
        }

        public void UpdateProgress(ProgressInfo progressInfo)
        {
            if (InvokeRequired)
            {
                // Posts the call to the UI thread without waiting, and the captured progressInfo
                // is applied there.
                this.BeginInvoke(new Action(() => UpdateProgress(progressInfo)));
                return;
            }

            _lblMessage.Text = progressInfo.Message;
            // ProgressBar.Value throws when outside Minimum to Maximum, 0 to 100 by default, so
            // PercentComplete must stay in that range.
            _progressBar.Value = progressInfo.PercentComplete;
        }

        public void Initialize(string dtmId, string caption, Fdt.Frame.Ui.CancelEventHandler cancelCallback)
        {
            Text = caption;
            _lblCaption.Text = "DTM ID: " + dtmId;
            _btnCancel.Enabled = cancelCallback != null;
            CancelCallback = cancelCallback;
        }

        protected Fdt.Frame.Ui.CancelEventHandler CancelCallback { get; private set; }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ClassStyle = cp.ClassStyle | CP_NOCLOSE_BUTTON;
                return cp;
            }
        }

        private void HandleButtonCancelClick(Object sender, EventArgs e)
        {
            if (CancelCallback == null)
            {
                return;
            }

            // A true result from the callback disables the button; false leaves it enabled to
            // click again.
            _btnCancel.Enabled = !CancelCallback();
        }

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
            this._lblCaption = new Label();
            this._lblMessage = new Label();
            this._progressBar = new ProgressBar();
            this._btnCancel = new Button();
            this.SuspendLayout();
            // 
            // _lblCaption
            // 
            this._lblCaption.AutoSize = true;
            this._lblCaption.Location = new System.Drawing.Point(4, 4);
            this._lblCaption.Name = "_lblCaption";
            this._lblCaption.Size = new System.Drawing.Size(59, 13);
            this._lblCaption.TabIndex = 0;
            this._lblCaption.Text = "_lblCaption";
            // 
            // _lblMessage
            // 
            this._lblMessage.AutoSize = true;
            this._lblMessage.Location = new System.Drawing.Point(7, 21);
            this._lblMessage.Name = "_lblMessage";
            this._lblMessage.Size = new System.Drawing.Size(66, 13);
            this._lblMessage.TabIndex = 1;
            this._lblMessage.Text = "_lblMessage";
            // 
            // _progressBar
            // 
            this._progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this._progressBar.Location = new System.Drawing.Point(12, 38);
            this._progressBar.Name = "_progressBar";
            this._progressBar.Size = new System.Drawing.Size(410, 23);
            this._progressBar.TabIndex = 2;
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnCancel.Location = new System.Drawing.Point(347, 67);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 3;
            this._btnCancel.Text = "&Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new EventHandler(this.HandleButtonCancelClick);
            // 
            // ProgressDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(434, 102);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._progressBar);
            this.Controls.Add(this._lblMessage);
            this.Controls.Add(this._lblCaption);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressDialog";
            this.ShowIcon = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
