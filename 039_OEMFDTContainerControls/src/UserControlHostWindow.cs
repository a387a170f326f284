/*
 * Hosts a DTM's WinForms UserControl or WPF element (through an ElementHost) in a modeless
 * WinForms window. When the callback supplies UI status, the control is framed by an action-button
 * area and a status area. Controls enter through AddWinFormsControl, which the WPF path also uses,
 * or through IEnvironmentWindowEx.AddControl; each sizes the window to the control and shows it.
 * Closing is coordinated by two flags. A user close is cancelled and passed to
 * CloseRequest(false), and it goes through only if the callback calls CloseWindow during that
 * call, or later through CloseWindow itself. ActiveX hosting is refused.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.Integration;
using System.Windows.Media;
using System.ComponentModel;

using OEMFDTContainer.Runtime.Callbacks;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Controls.ButtonlessUi;
using System.Drawing.Printing;


namespace OEMFDTContainer.Controls
{
    public class UserControlHostWindow : Form, IEnvironmentWindowEx
    {
        readonly string _dtmId;
        readonly string _caption;
        readonly IEnvironmentWindowCallback _callback;
        Control _userControl;
        ElementHost _elementHost;

        /// <summary>
        /// True while the Closing handler waits on the callback, and cleared in its finally block.
        /// CloseWindow sets it before calling Close, so the resulting Closing event returns early
        /// and lets the close happen.
        /// </summary>
        bool _closeRequested = false;
        /// <summary>
        /// Reset at the start of each Closing event and set by CloseWindow. This lets the handler
        /// tell whether CloseWindow was called from inside CloseRequest.
        /// </summary>
        bool _closeWindowCalled = false;

        public UserControlHostWindow(string dtmId, string caption, bool sizable, IEnvironmentWindowCallback callback)
        {
            _dtmId = dtmId;
            _caption = caption;
            Sizable = sizable;
            _callback = callback;

            InitializeComponent();

            this.Text = _caption;
        }

        #region IEnvironmentWindow Members
        public void RequestFocus()
        { }
        #endregion

        #region IContainerWindow interface
        /// <summary>
        /// Applied to border and buttons only by AddControl. AddWinFormsControl leaves the designer
        /// defaults in place.
        /// </summary>
        public Boolean Sizable
        {
            get;
            set;
        }

        object IEnvironmentWindow.AddActiveXControl(string progId)
        {
            throw new InvalidOperationException("SHOULD NOT BE USED");
        }

        void IEnvironmentWindow.CloseWindow()
        {
            _closeWindowCalled = true;

            // When CloseWindow is called from inside the handler's CloseRequest, _closeRequested
            // is already true. It then only records the call, and the handler finishes the close.
            if (_closeRequested)
            {
                return;
            }
            _closeRequested = true;

            // The control is detached before disposal. For WPF content, _userControl is the same
            // ElementHost, whose child is cleared before it is disposed.
            if (_userControl != null)
            {
                _activeXPanel.Controls.Remove(_userControl);
                GC.SuppressFinalize(_userControl);

                if (_elementHost != null)
                {
                    _elementHost.Controls.Clear();
                    _elementHost.Dispose();
                    _elementHost = null;
                }

                _userControl.Dispose();
                _userControl = null;
            }

            // Close raises Closing, which sees _closeRequested and returns without cancelling.
            Close();
        }

        void IEnvironmentWindow.Resize(Int32 height, Int32 width)
        {
            Height = height;
            Width = width;
        }
        #endregion

        #region IUserControlWindow interface
        public void AddWinFormsControl(Control control)
        {
            _userControl = control;
            // A non-null UiStatus selects the framed layout with action and status areas.
            // Otherwise the control fills the panel alone.
            if (_callback.UiStatus != null)
            {
                AddButtonlessUiAreas(_userControl);
                _actionArea.Initialize(_callback.StandardActions, _callback.CustomActions);
                _statusArea.Initialize(_callback.UiStatus);
            }
            else
            {
                Size size = _userControl.Size;
                // PreferredSize wins unless it is empty. For example, Size 100x50 with
                // PreferredSize 120x80 gives a 120x80 client area.
                if (_userControl.PreferredSize != Size.Empty)
                {
                    size = _userControl.PreferredSize;
                }

                _userControl.Top = 0;
                _userControl.Left = 0;
                _userControl.Dock = DockStyle.Fill;

                // Clearing the panel also removes the hidden designer label.
                _activeXPanel.Controls.Clear();
                ClientSize = size;
                _activeXPanel.Controls.Add(_userControl);
            }
            base.Show();
        }

        /// <summary>
        /// The areas are stacked top to bottom with 2-pixel gaps: host panel, action area, status
        /// area. For a 300x200 control the client area is 300x264. The host panel fills 0-200, the
        /// action area 202-236 and the status area 238-264.
        /// </summary>
        private void AddButtonlessUiAreas(Control control)
        {
            _hostPanel = new Panel();
            _actionArea = new ActionArea();
            _statusArea = new StatusArea();
            _activeXPanel.Controls.Clear();

            Size size = control.Size;

            int width = size.Width;
            int height = size.Height + ActionAreaHeight + StatusAreaHeight + 4;
            ClientSize = new Size(width, height);

            // Only the host panel grows with the window; the action and status areas stay pinned
            // to the bottom edge.
            _hostPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _hostPanel.BackColor = SystemColors.Control;
            _hostPanel.Location = new Point(0, 0);
            _hostPanel.Name = "hostPanel";
            _hostPanel.Size = new Size(ClientSize.Width, ClientSize.Height - ActionAreaHeight - StatusAreaHeight - 4);
            _hostPanel.TabIndex = 1;

            _actionArea.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _actionArea.BackColor = SystemColors.Control;
            _actionArea.Left = 0;
            _actionArea.Top = _hostPanel.Bottom + 2;
            _actionArea.Name = "actionArea";
            _actionArea.Size = new Size(ClientSize.Width, ActionAreaHeight);
            _actionArea.TabIndex = 0;

            _statusArea.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _statusArea.Left = 0;
            _statusArea.Top = _actionArea.Bottom + 2;
            _statusArea.Name = "statusArea";
            _statusArea.Size = new Size(ClientSize.Width, StatusAreaHeight);
            _statusArea.TabIndex = 0;

            control.Dock = DockStyle.Fill;
            _hostPanel.Controls.Add(control);

            _activeXPanel.Controls.Add(_hostPanel);
            _activeXPanel.Controls.Add(_actionArea);
            _activeXPanel.Controls.Add(_statusArea);
        }

        public void AddWPFControl(System.Windows.UIElement control)
        {
            System.Windows.Size desiredDipSize = GuiUtility.GetDesiredDipSize(control);
            System.Drawing.Size desiredSize = GuiUtility.DipToDevice(desiredDipSize, control);

            // The ElementHost is left undocked here; AddWinFormsControl docks it and records it as
            // _userControl.
            _elementHost = new ElementHost { Child = control };
            if (desiredSize.Width > 0 && desiredSize.Height > 0)
            {
                _elementHost.ClientSize = desiredSize;
            }
            this.AddWinFormsControl(_elementHost);
            base.Show();
        }
        #endregion

        #region IContainerWindowEx interface
         /// <summary>
         /// The object is cast to UserControl, so any other type throws InvalidCastException.
         /// Overhead is measured on the outer Size, so borders and title bar are included.
         /// </summary>
         void IEnvironmentWindowEx.AddControl(object userControl)
        {
            _activeXPanel.SuspendLayout();
            this.SuspendLayout();

            Size size1 = this.Size - _activeXPanel.Size;

            this._userControl = (UserControl)userControl;

            Size size2 = new Size(this._userControl.Size.Width, this._userControl.Size.Height);

            this._userControl.Dock = DockStyle.Fill;

            SetStyle(ControlStyles.FixedWidth | ControlStyles.FixedHeight, !Sizable);
            FormBorderStyle = Sizable ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle;

            MaximizeBox = Sizable;
            MinimizeBox = Sizable;

            _activeXPanel.Controls.AddRange(new Control[] { this._userControl });
            // The outer size is the control size plus the window's overhead around the panel.
            Size = size2 + size1;

            _activeXPanel.ResumeLayout(false);
            ResumeLayout(false);
            base.Show();

            // The same outer size is applied again once the sizable window has been shown.
            if (Sizable)
            {
                Size = size2 + size1;
            }
            
        }
        #endregion
       
        private void frmActiveXWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only a CloseWindow call made during this event's callback should count.
            this._closeWindowCalled = false;

            if (_closeRequested)
            {
                return;
            }
            else
            {
                e.Cancel = true;
                try
                {
                    // Set before the callback so a nested CloseWindow records itself instead of
                    // calling Close again.
                    _closeRequested = true;
                    _callback.CloseRequest(false);
                    // _closeRequested is still true here, so the close is allowed only if
                    // CloseWindow ran inside CloseRequest. Otherwise it stays cancelled, waiting
                    // for a later CloseWindow.
                    if (this._closeWindowCalled && this._closeRequested)
                    {
                        e.Cancel = false;
                    }
                    if (this._closeWindowCalled && this._closeRequested && this._userControl != null)
                    {
                        this._userControl.Dispose();
                        this._userControl = null;
                    }
                    return;
                }
                catch (Exception ex)
                {
                    string notification = new StringBuilder(ex.Message).Append("\n").Append(LoadString("frmActiveX001")).ToString();
                    DialogResult result = MessageBox.Show(this, notification, LoadString("frmActiveX002"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    // Choosing No leaves the close cancelled and the control in place.
                    if (result == DialogResult.Yes)
                    {
                        // User has accepted to close the window and loose any entered data
                        _callback.CloseRequest(true);
                        e.Cancel = false;
                        if (this._userControl != null)
                        {
                            this._userControl.Dispose();
                            this._userControl = null;
                        }
                    }
                }
                finally
                {
                    // Runs after every path, including the early return, so the next user close
                    // asks the callback again and a later CloseWindow takes its full path.
                    _closeRequested = false;
                }
            }
        }

        internal static string LoadString(string resId)
        {
            return UtilityManager.LoadString(resId);
        }

        #region Autogenerated code
        private void InitializeComponent()
        {
            this._activeXPanel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this._activeXPanel.SuspendLayout();
            this.SuspendLayout();

            this._activeXPanel.AutoScroll = true;
            this._activeXPanel.Controls.Add(this.label1);
            this._activeXPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._activeXPanel.Location = new System.Drawing.Point(0, 0);
            this._activeXPanel.Name = "_activeXPanel";
            this._activeXPanel.Size = new System.Drawing.Size(204, 102);
            this._activeXPanel.TabIndex = 0;

            this.label1.Location = new System.Drawing.Point(11, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(293, 121);
            this.label1.TabIndex = 0;
            this.label1.Text = "*********************************** Don\'t resize this window.  Resizing results to incorrect default size of non-resizable DTM-ActiveX controls !!! ***********************************";
            this.label1.Visible = false;

            this.AutoScaleBaseSize = new System.Drawing.Size(8, 19);
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(204, 102);
            this.Controls.Add(this._activeXPanel);
            this.Name = "UserControlHostWindow";
            this.Text = "frmActiveXWindow";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmActiveXWindow_Closing);
            this._activeXPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Controls still inside the panel are disposed together with the form by the base
            // implementation.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Pixel heights for the bottom areas. The extra 4 used in the layout is the two 2-pixel
        /// gaps.
        /// </summary>
        private const Int32 ActionAreaHeight = 34;
        private const Int32 StatusAreaHeight = 26;

        private ActionArea _actionArea;
        private StatusArea _statusArea;
        private Panel _hostPanel;

        private Panel _activeXPanel;
        private Label label1;
        private IContainer components;
    }

}
