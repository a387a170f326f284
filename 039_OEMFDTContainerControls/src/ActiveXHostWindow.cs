/*
 * Hosts a single DTM user interface in a WinForms window: an ActiveX control created from a
 * ProgID, or a WinForms or WPF control, always placed inside one docked panel. The window is sized
 * so that panel fits the hosted control. AddActiveXControl builds the interop host, sizes and
 * styles the window, shows it when modeless, and returns the underlying control object. Closing is
 * a handshake through the shared _closeRequested flag. A user close is cancelled and passed to the
 * callback's CloseRequest, and only after CloseWindow has set the flag does the next Closing event
 * go through and dispose the host.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Media;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Globalization;

using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.ActiveX;
using OEMFDTContainer.Runtime.Callbacks;


using DR = Jigfdt.Fdt100.DR;


namespace OEMFDTContainer.Controls
{
    /// <summary>
    /// Implements the environment window contracts for one DTM window. The modal or modeless choice
    /// is fixed at construction and steers showing, title-bar buttons and how CloseWindow ends the
    /// window.
    /// </summary>
    public class ActiveXHostWindow : Form, IEnvironmentDialog
    {
        private readonly string _dtmId;
        private readonly string _caption;
        private readonly IEnvironmentWindowCallback _callback;
        /// <summary>
        /// When true, AddActiveXControl neither shows the window nor offers maximize and minimize,
        /// leaving display to ShowModal, and CloseWindow ends it through DialogResult instead of
        /// Close.
        /// </summary>
        private readonly bool _modalDialog;

        /// <summary>
        /// Read by AddActiveXControl when it applies border style and fixed-size styles, so
        /// changing it afterwards leaves the current border as it is.
        /// </summary>
        private bool _sizable;
        private ActiveXHost _activeXHost;
        /// <summary>
        /// Set once by CloseWindow and never cleared. It makes later CloseWindow calls do nothing,
        /// and it switches the Closing handler from cancelling to allowing the close.
        /// </summary>
        private bool _closeRequested;

        public ActiveXHostWindow(string dtmId, string caption, bool sizable, IEnvironmentWindowCallback callback, bool modalDialog)
        {
            _dtmId = dtmId;
            _caption = caption;
            _sizable = sizable;
            _callback = callback;
            _modalDialog = modalDialog;

            InitializeComponent();

            this.Text = _caption;
        }

        #region IContainerWindow interface
        public void RequestFocus()
        { }
        #endregion

        #region IContainerWindow interface
        bool IEnvironmentWindow.Sizable
        {
            get { return _sizable; }
            set { _sizable = value; }
        }
        #endregion IContainerWindow interface

        #region IEnvironmentWindow interface
        object IEnvironmentWindow.AddActiveXControl(string progId)
        {
            SuspendLayout();

            // Overhead is the part of the client area outside the panel, measured before anything
            // changes. For example, a 217x108 client area around a 217x108 panel gives 0x0.
            Size size1 = ClientSize - m_activeXPanel.Size;

            // Create the interop host control.
            Type ocxType = Type.GetTypeFromProgID(progId);
            // The host is built from a class id, so the ProgID is first resolved to its registered
            // COM type. An unregistered ProgID yields null there, and reading GUID then throws.
            string controlClsId = ocxType.GUID.ToString();

            _activeXHost = new ActiveXHost(controlClsId);

            // Size is read only after EndInit, once the host has finished initializing inside the
            // panel.
            _activeXHost.BeginInit();

            _activeXHost.TabIndex = 0;
            m_activeXPanel.Controls.AddRange(new Control[] { _activeXHost });

            _activeXHost.EndInit();

            // The control's own size is captured before Fill docking stretches it to the panel.
            Size size2 = new Size(_activeXHost.Size.Width, _activeXHost.Size.Height);
            _activeXHost.Dock = DockStyle.Fill;

            // Client area is the control size plus the overhead. For example, a 300x200 control
            // with 0x0 overhead gives a 300x200 client area.
            ClientSize = size2 + size1;

            SetStyle(ControlStyles.FixedWidth | ControlStyles.FixedHeight, !_sizable);
            FormBorderStyle = _sizable ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle;

            // A modal window never gets maximize or minimize buttons, whatever _sizable says.
            if (_modalDialog)
            {
                MaximizeBox = false;
                MinimizeBox = false;
            }
            else
            {
                MaximizeBox = _sizable;
                MinimizeBox = _sizable;
            }

            ResumeLayout();

            // A modal window stays hidden here until ShowModal displays it.
            if (!_modalDialog)
            {
                this.Show();
            }

            // The same client size is applied again once the sizable window has been shown.
            if (_sizable)
            {
                ClientSize = size2 + size1; 
            }


            return _activeXHost.GetOcx();
        }
        void IEnvironmentWindow.CloseWindow()
        {
            if (_closeRequested)
            {
                return;
            }
            _closeRequested = true;

            // Close raises Closing, which now allows the close because the flag is set. Setting
            // DialogResult ends a running ShowDialog.
            if (!_modalDialog)
            {
                Close();
            }
            else
            {
                DialogResult = DialogResult.OK;
            }
        }
        /// <summary>
        /// Parameters arrive height first, then width.
        /// </summary>
        void IEnvironmentWindow.Resize(Int32 height, Int32 width)
        {
            Height = height;
            Width = width;
        }
        #endregion

        #region IEnvironmentDialog interface
        public void AddWinFormsControl(Control control)
        {
            // The window is sized to the control before Fill docking makes the control follow the
            // window.
            ClientSize = control.Size;
            control.Dock = DockStyle.Fill;
            m_activeXPanel.Controls.Add(control);
        }

        public void AddWPFControl(System.Windows.UIElement control)
        {
            // WPF reports its desired size in device-independent units, which are converted to
            // device pixels for the WinForms host.
            System.Windows.Size desiredDipSize = GuiUtility.GetDesiredDipSize(control);
            System.Drawing.Size desiredSize = GuiUtility.DipToDevice(desiredDipSize, control);

            ElementHost hostControl = new ElementHost { Child = control, Dock = DockStyle.Fill };
            // If either dimension is zero or negative, the ElementHost keeps its default size and
            // the window takes that instead.
            if (desiredSize.Width > 0 && desiredSize.Height > 0)
            {
                hostControl.ClientSize = desiredSize;
            }
            ClientSize = hostControl.Size;
            m_activeXPanel.Controls.Add(hostControl);
        }

        public void ShowModal()
        {
            base.ShowDialog(Owner);
        }
        #endregion IEnvironmentDialog

        #region Private methods
        internal static string LoadString(string resId)
        {
            return UtilityManager.LoadString(resId);
        }

        /// <summary>
        /// If Dispose throws, the host is at least detached from the panel. The field is cleared
        /// either way, so repeated calls do nothing.
        /// </summary>
        private void DisposeActiveXHost()
        {
            if (_activeXHost != null)
            {
                try
                {
                    _activeXHost.Dispose();
                }
                catch (Exception)
                {
                    m_activeXPanel.Controls.Remove(_activeXHost);
                }
                _activeXHost = null;
            }
        }
        #endregion

        #region Auto-generated code
        /// <summary>
        /// The window closes only when CloseWindow has already run. Otherwise the close is
        /// cancelled and forwarded to the callback. If the callback throws, the user may force the
        /// close with CloseRequest(true), but this close event itself stays cancelled.
        /// </summary>
        private void FrmActiveXWindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (_closeRequested)
            {
                e.Cancel = false;
                DisposeActiveXHost();
                return;
            }
            
            e.Cancel = true;
            try
            {
                _callback.CloseRequest(false);
            }
            catch (Exception ex)
            {
                DialogResult result = MessageBox.Show(this,
                                                      string.Format(CultureInfo.InvariantCulture, "{0}\n{1}", ex.Message, LoadString("frmActiveX001")),
                                                      LoadString("frmActiveX002"),
                                                      MessageBoxButtons.YesNo,
                                                      MessageBoxIcon.Hand,
                                                      MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    // User has accepted to close the window and loose any entered data
                    _callback.CloseRequest(true);
                }
            }
        }
        
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActiveXHostWindow));
            this.m_activeXPanel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.m_activeXPanel.SuspendLayout();
            this.SuspendLayout();

            this.m_activeXPanel.AutoScroll = true;
            this.m_activeXPanel.Controls.Add(this.label1);
            this.m_activeXPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_activeXPanel.Location = new System.Drawing.Point(0, 0);
            this.m_activeXPanel.Name = "m_activeXPanel";
            this.m_activeXPanel.Size = new System.Drawing.Size(217, 108);
            this.m_activeXPanel.TabIndex = 0;

            this.label1.Location = new System.Drawing.Point(11, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(312, 129);
            this.label1.TabIndex = 0;
            this.label1.Text = "*********************************** Don\'t resize this window.  Resizing results to incorrect default size of non-resizable DTM-ActiveX controls !!! ***********************************";
            this.label1.Visible = false;

            this.AutoScaleBaseSize = new System.Drawing.Size(8, 19);
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(217, 108);
            this.Controls.Add(this.m_activeXPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActiveXHostWindow";
            this.ShowInTaskbar = false;
            this.Text = "frmActiveXWindow";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmActiveXWindowClosing);
            this.m_activeXPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        
        /// <summary>
        /// Fill-docked panel holding every hosted control. Its size compared with ClientSize gives
        /// the overhead used when sizing around an ActiveX control.
        /// </summary>
        private Panel m_activeXPanel;
        private IContainer components;
        private Label label1;


        /// <summary>
        /// The ActiveX host is released on every Dispose call, whatever disposing is, before the
        /// form's own disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            DisposeActiveXHost();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }

}
