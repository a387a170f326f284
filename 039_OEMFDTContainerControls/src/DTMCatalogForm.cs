using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Globalization;
using System.Resources;
using System.Reflection;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.DTMCatalogData;
using OEMFDTContainer.Runtime.Callbacks;

namespace OEMFDTContainer.Controls
{
    /// <summary>
    /// Summary description for DTMCatalogForm.
    /// </summary>
    public class DTMCatalogForm : System.Windows.Forms.Form
    {
		/// <summary>
		/// Stays null until LoadCatalog succeeds; if the constructor's load throws, the Load
		/// handler skips filling the list because of this.
		/// </summary>
		protected IDTMCatalog _dtmCatalog = null;
		// The catalog the last Changed event replaced, kept until its update has reported its end.
		private IDTMCatalog _replacedCatalog = null;
		private CultureInfo _cultureInfo = null;
        private ResourceManager _resourceManager = null;
        private IRuntimeFrame _runtimeFrame = null;
        private DataAccessModeEnum _accessMode = DataAccessModeEnum.dataModeReadOnly;
        private ILogEventListener _logEventListener = null;
        /// <summary>
        /// Derived from the access mode in LoadCatalog; every place that re-enables the Update
        /// button reads this flag rather than assuming true.
        /// </summary>
        private bool _updateAllowed = false;

        #region Windows Form Designer generated code
        /// <summary>
        /// Constructor. Drive the instantiation of the dialog by creating the container's
        /// FDT objects needed.
        /// </summary>
        /// <param name="runtimeFrame">The reference of the runtime frame interface
        /// implementation which is the root of most of the OEM FDT container interfaces.</param>
        /// <param name="cultInfo">Cultural specificities</param>
        public DTMCatalogForm(OEMFDTContainer.Runtime.IRuntimeFrame runtimeFrame, OEMFDTContainer.Runtime.DataAccessModeEnum dataAccessMode,
                                CultureInfo cultInfo, OEMFDTContainer.Runtime.Callbacks.ILogEventListener logEventListener)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            _runtimeFrame = runtimeFrame;
            _accessMode = dataAccessMode;
            _logEventListener = logEventListener;
            _cultureInfo = cultInfo;

            // Get the resources manager to retrieve resources.
            _resourceManager = new System.Resources.ResourceManager("OEMFDTContainer.Controls.Resources.frmCatalog", Assembly.GetExecutingAssembly());

            // Initialization of UI components
            try
            {
                // Kept disabled until the form loads, so no update can start while the catalog may
                // still be half-initialized.
                m_buttonUpdate.Enabled = false;

                // A failure here is shown to the user instead of thrown, so the form is still
                // constructed, with the catalog possibly null.
                LoadCatalog();
            }
            catch (Exception catchedExpt)
            {
                DisplayError(catchedExpt);
            }
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~DTMCatalogForm()
        {
            // Ensure correct disposal if forgotten by client code
            Dispose(false);
        }

        /// <summary>
        /// Get the selected device type if any was selected in the list.
        /// </summary>
        /// <returns>Selected device type if any, null otherwise.</returns>
        public DeviceTypeInfoEntry GetSelectedData()
        {
            return m_dtmCtrl.GetSelectedDataInfo();
        }
        #endregion

        #region Exception/Error Display
        /// <summary>
        /// Utility the dialog uses to display exceptions/errors caught to users
        /// </summary>
        /// <param name="caughtExcept">Exception to display.</param>
        protected void DisplayError(Exception caughtExcept)
        {
            // Displaying the error
            ExceptionDialog.Show(caughtExcept);
        }

        /// <summary>
        /// Utility the dialog uses to display error messages to users
        /// </summary>
        /// <param name="message">Message to display.</param>
        protected void DisplayError(string message)
        {
            MessageBox.Show(this, message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        #endregion

        #region Form Events Handlers
        /// <summary>
        /// Callback generated when the dialog is shown onto screen to initialize display of the available
        /// catalog data in the list.
        /// </summary>
        /// <param name="sender">The event source</param>
        /// <param name="e">The arguments for the Load event</param>
        private void DtmCatalogFormLoad(object sender, System.EventArgs e)
        {
            // Applied here rather than in the constructor because LoadCatalog sets the flag after
            // the button was disabled.
            m_buttonUpdate.Enabled = _updateAllowed;

            if (_dtmCatalog != null)
                PrepareDisplayData(string.Empty, false);
        }
        #endregion

        #region UI Events Handlers
        /// <summary>
        /// Callback for the Update button
        /// </summary>
        /// <param name="sender">The event source</param>
        /// <param name="e">The arguments for the Clic event</param>
        private void ButtonUpdateClick(object sender, System.EventArgs e)
        {
            // Update is disabled while Stop is enabled so that only one refresh runs at a time;
            // PrepareDisplayData restores both when the catalog reports completion.
            m_buttonUpdate.Enabled = false;
            m_buttonStopUpdate.Enabled = true;
            m_progressBar.Visible = true;
            // The list is emptied before the refresh starts so stale entries are not shown while
            // the catalog rebuilds.
            m_dtmCtrl.ClearData();

            try
            {
                // ask the DTM Catalog to start.
                _dtmCatalog.Update();
            }
            catch(Exception caughtExcept)
            {
                DisplayError(caughtExcept);
            }
        }

        /// <summary>
        /// Callback for the Stop button
        /// </summary>
        /// <param name="sender">The event source</param>
        /// <param name="e">The arguments for the Clic event</param>
        private void ButtonStopUpdateClick(object sender, System.EventArgs e)
        {
            // The UI is reset before calling StopUpdate so it returns to the idle state even if
            // stopping throws.
            m_buttonUpdate.Enabled = _updateAllowed;
            m_buttonStopUpdate.Enabled = false;

            try
            {
                // Stops the current updating process.
                _dtmCatalog.StopUpdate();
            }
            catch (Exception caughtExpt)
            {
                DisplayError(caughtExpt);
            }
            finally
            {
                // Done in finally so the progress display and the list are restored whether or not
                // StopUpdate succeeded.
                m_progressBar.Visible = false;
                m_progressBar.Value = 0;
                m_statusBarPanel.Text = string.Empty;

                PrepareDisplayData(string.Empty, false);
            }
        }

        /// <summary>
        /// Callback for the Close button
        /// </summary>
        /// <param name="sender">The event source</param>
        /// <param name="e">The arguments for the Clic event</param>
        private void ButtonCloseClick(object sender, System.EventArgs e)
        {
            // Stop any current update.
            if(_dtmCatalog != null)
                _dtmCatalog.StopUpdate();

            // StopUpdate above is not guarded, so an exception there propagates and the form stays
            // open.
            Close();
        }
        #endregion

        #region DTM Catalog Events Handlers
        /// <summary>
        /// Callback for the DTMCatalogUpdated event
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="message">The message attached to the event.</param>
        private void OnDtmCatalogUpdated(object sender, string message)
        {
            // In case sender of the event is not in same thread as the form,
            // then execute code in a delegate passed to form BeginInvoke
            if (this.InvokeRequired)
            {
                // Arguments are packed in the same order as the handler signature because
                // BeginInvoke passes them positionally.
                object[] _params = {sender, message};

                // BeginInvoke queues the same method on the UI thread without blocking the
                // catalog's thread; the second pass takes the else branch.
                this.BeginInvoke(new
						OEMFDTContainer.Runtime.DTMCatalogUpdatedEventHandler(OnDtmCatalogUpdated),
						_params);
                }
            else
                this.PrepareDisplayData(message, true);
		}

        /// <summary>
        /// Callback for the DTMCatalogChanged event
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        private void OnDtmCatalogChanged(object sender)
        {
            // In case sender of the event is not in same thread as the form,
            // then execute code in a delegate passed to form BeginInvoke
            if (this.InvokeRequired)
            {
                // Same marshalling pattern as the update handler, with only the sender to forward.
                object[] _params = {sender};

                this.BeginInvoke(new
						OEMFDTContainer.Runtime.DTMCatalogChangedEventHandler(OnDtmCatalogChanged),
						_params);
                }
            else
            {
                // The previous catalog stops delivering Changed and Progress before it is replaced.
                // Its Updated handler stays until the next reload or Dispose, because an update
                // that raised this Changed reports its end on it afterwards.
                ReleaseCatalog(_replacedCatalog);
                _replacedCatalog = _dtmCatalog;
                if (_replacedCatalog != null)
                {
                    _replacedCatalog.Events.Progress -= new OEMFDTContainer.Runtime.ProgressEventHandler(OnProgress);
                    _replacedCatalog.Events.Changed -= new OEMFDTContainer.Runtime.DTMCatalogChangedEventHandler(OnDtmCatalogChanged);
                }
                // The catalog is reloaded, so event handlers are subscribed again on the object it
                // returns.
                LoadCatalog();
                this.PrepareDisplayData(string.Empty, false);
            }
		}

        /// <summary>
        /// Callback for the Progress event
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">Additional arguments to the event like path and progression of
        /// updating.</param>
        private void OnProgress(object sender, OEMFDTContainer.Runtime.ProgressEventArgs args)
        {
            // In case sender of the event is not in same thread as the form,
            // then execute code in a delegate passed to form BeginInvoke
            if (this.InvokeRequired)
            {
                // Queued rather than run directly because the progress bar and status panel may
                // only be touched on the UI thread.
                object[] _params = {sender, args};

                this.BeginInvoke(new
						OEMFDTContainer.Runtime.ProgressEventHandler(OnProgress),
						_params);
            }
            else
            {
                // Assigning a value outside the bar's Minimum..Maximum range throws, so Progress
                // must stay within it.
                this.m_progressBar.Value = args.Progress;

                string statusString = this.GetResString("frmDTMCatalog008");
                // The status text is the localized prefix, a space, then the catalog's message,
                // e.g. "<prefix> <path>".
                this.m_statusBarPanel.Text = new StringBuilder(statusString).Append(' ').
                                                Append(args.Message).ToString();
            }
		}
        #endregion

        #region Private Helpers
        /// <summary>
        /// Resets the update UI to idle, optionally shows a message and saves the catalog, then
        /// always refills the list; save is true only when an update has finished.
        /// </summary>
        private void PrepareDisplayData(string message, bool save)
        {
            // Hide elements of the UI
            try
            {
                this.m_buttonUpdate.Enabled = this._updateAllowed;
                this.m_buttonStopUpdate.Enabled = false;
                this.m_progressBar.Visible = false;
                this.m_progressBar.Value = 0;
                this.m_statusBarPanel.Text = string.Empty;

                // If message to show, get out and display it.
                if (message != string.Empty)
                {
                    // Only a non-empty message produces a box; completion notices arrive through
                    // this path.
                    MessageBox.Show(message, this.GetResString("frmDTMCatalog003"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                // Save the Catalog ?
                if (save == true)
                {
                    // This query is done just to get the FDT to init the data, then
                    // add a string attribute to it and save it.
                    DeviceTypeInfoEntry[] types = this._dtmCatalog.DeviceTypeQuery(string.Empty, string.Empty);
                    // Attributes are added only when missing, so repeated saves do not duplicate
                    // them.
                    foreach (DeviceTypeInfoEntry type in types)
                    {
						if (!type.CustomAttributes.Exists("Test"))
							type.CustomAttributes.Add("Test", "Hello World!", true);
                    }
                    this._dtmCatalog.Save();
                }
            }
            catch(Exception caughtExpt)
            {
                DisplayError(caughtExpt);
            }
            finally
            {
                // Refill the list
                this.m_dtmCtrl.FillQueryType();
            }
        }

        /// <summary>
        /// Returns the localized string, or a marker built from the resource base name and key when
        /// it is absent, so missing entries stay visible on screen.
        /// </summary>
        private string GetResString(string id)
        {
            string _str = _resourceManager.GetString(id, this._cultureInfo);

            // This code retrieves the name of the resource and adds it to the string,
            // the string is returned in the form "##resBaseName:resKey".
            // For example: "##OEMFDTContainer.Controls.Resources.frmCatalog:frmDTMCatalog009"
            // This is useful to check and correct faulty resource file if
            // the string doesn't appear correctly on screen.
            if (_str == null)
                return new StringBuilder("##").Append(_resourceManager.BaseName).Append(':').Append(id).ToString();
            else
                return _str;
        }

        /// <summary>
        /// Update UI elements with localized texts
        /// </summary>
        private void SetTexts()
        {
            // Title, then the button captions; these replace the designer defaults set in
            // InitializeComponent.
            base.Text = this.GetResString("frmDTMCatalog007");
            m_buttonClose.Text = this.GetResString("frmDTMCatalog006");
            m_buttonUpdate.Text = this.GetResString("frmDTMCatalog004");
            m_buttonStopUpdate.Text = this.GetResString("frmDTMCatalog005");
        }

        /// <summary>
        /// Unsubscribes the last handler of a replaced catalog and releases it.
        /// </summary>
        private void ReleaseCatalog(IDTMCatalog catalog)
        {
            if (catalog != null)
            {
                catalog.Events.Updated -= new OEMFDTContainer.Runtime.DTMCatalogUpdatedEventHandler(OnDtmCatalogUpdated);
                catalog.Dispose();
            }
        }

        /// <summary>
        /// Load the catalog. In other words, query the dtm catalog.
        /// </summary>
        private void LoadCatalog()
        {
            // Each call takes a catalog from the runtime frame using the access mode and log
            // listener given to the constructor.
            this._dtmCatalog = this._runtimeFrame.GetDTMCatalog(this._accessMode, this._logEventListener);

            // This query is only done to initialize the data in the data file in the
            // FDT assembly, too bad that it has to be done this way.
            DeviceTypeInfoEntry[] types = this._dtmCatalog.DeviceTypeQuery(string.Empty, string.Empty);
            // The loop is there only to touch each entry's attributes; the results are discarded.
            foreach (DeviceTypeInfoEntry type in types)
            {
                type.CustomAttributes.Exists("Test");
            }

            // Only READONLY blocks updates; READWRITE and any other mode allow them.
            switch (this._accessMode)
            {
                case DataAccessModeEnum.dataModeReadOnly:
                    _updateAllowed = false;
                    break;

                case DataAccessModeEnum.dataModeReadWrite:
                default:
                    _updateAllowed = true;
                    break;
            }

            // Register event handlers from the interface to the dtm catalog object.
            this._dtmCatalog.Events.Updated += new OEMFDTContainer.Runtime.DTMCatalogUpdatedEventHandler(OnDtmCatalogUpdated);
            // Progress and Changed may be raised off the UI thread; their handlers marshal back
            // with BeginInvoke.
            this._dtmCatalog.Events.Progress += new OEMFDTContainer.Runtime.ProgressEventHandler(OnProgress);
            this._dtmCatalog.Events.Changed += new OEMFDTContainer.Runtime.DTMCatalogChangedEventHandler(OnDtmCatalogChanged);

            // Set localized texts
            this.SetTexts();

            // Initialize the UI with the data from the Catalog.
            m_dtmCtrl.SetDataControl(this._dtmCatalog, this._resourceManager, this._cultureInfo);
        }

        /// <summary>
        /// Required method for Windows Form Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DTMCatalogForm));
			this.m_dtmCtrl = new DTMCatalogCtrl();
			this.m_groupBox = new System.Windows.Forms.GroupBox();
			this.m_buttonStopUpdate = new System.Windows.Forms.Button();
			this.m_progressBar = new System.Windows.Forms.ProgressBar();
			this.m_buttonUpdate = new System.Windows.Forms.Button();
			this.m_statusBar = new System.Windows.Forms.StatusBar();
			this.m_statusBarPanel = new System.Windows.Forms.StatusBarPanel();
			this.m_buttonClose = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.m_statusBarPanel)).BeginInit();
			this.SuspendLayout();
			//
			// m_dtmCtrl
			//
			this.m_dtmCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_dtmCtrl.Location = new System.Drawing.Point(0, 9);
			this.m_dtmCtrl.Name = "m_dtmCtrl";
			this.m_dtmCtrl.Size = new System.Drawing.Size(803, 370);
			this.m_dtmCtrl.TabIndex = 1;
			//
			// m_groupBox
			//
			this.m_groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_groupBox.Location = new System.Drawing.Point(7, 386);
			this.m_groupBox.Name = "m_groupBox";
			this.m_groupBox.Size = new System.Drawing.Size(788, 8);
			this.m_groupBox.TabIndex = 3;
			this.m_groupBox.TabStop = false;
			//
			// m_buttonStopUpdate
			//
			this.m_buttonStopUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_buttonStopUpdate.Enabled = false;
			this.m_buttonStopUpdate.Location = new System.Drawing.Point(88, 408);
			this.m_buttonStopUpdate.Name = "m_buttonStopUpdate";
			this.m_buttonStopUpdate.Size = new System.Drawing.Size(72, 24);
			this.m_buttonStopUpdate.TabIndex = 12;
			this.m_buttonStopUpdate.Text = "Stop";
			this.m_buttonStopUpdate.Click += new System.EventHandler(this.ButtonStopUpdateClick);
			//
			// m_progressBar
			//
			this.m_progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_progressBar.Location = new System.Drawing.Point(608, 443);
			this.m_progressBar.Name = "m_progressBar";
			this.m_progressBar.Size = new System.Drawing.Size(179, 17);
			this.m_progressBar.TabIndex = 12;
			this.m_progressBar.Visible = false;
			//
			// m_buttonUpdate
			//
			this.m_buttonUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_buttonUpdate.Location = new System.Drawing.Point(8, 408);
			this.m_buttonUpdate.Name = "m_buttonUpdate";
			this.m_buttonUpdate.Size = new System.Drawing.Size(72, 24);
			this.m_buttonUpdate.TabIndex = 11;
			this.m_buttonUpdate.Text = "Update";
			this.m_buttonUpdate.Click += new System.EventHandler(this.ButtonUpdateClick);
			//
			// m_statusBar
			//
			this.m_statusBar.Location = new System.Drawing.Point(0, 437);
			this.m_statusBar.Name = "m_statusBar";
			this.m_statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																							this.m_statusBarPanel});
			this.m_statusBar.ShowPanels = true;
			this.m_statusBar.Size = new System.Drawing.Size(801, 25);
			this.m_statusBar.TabIndex = 13;
			//
			// m_statusBarPanel
			//
			this.m_statusBarPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.m_statusBarPanel.Width = 785;
			//
			// m_buttonClose
			//
			this.m_buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_buttonClose.Location = new System.Drawing.Point(720, 408);
			this.m_buttonClose.Name = "m_buttonClose";
			this.m_buttonClose.Size = new System.Drawing.Size(72, 24);
			this.m_buttonClose.TabIndex = 0;
			this.m_buttonClose.Text = "Close";
			this.m_buttonClose.Click += new System.EventHandler(this.ButtonCloseClick);
			//
			// DTMCatalogForm
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(801, 462);
			this.Controls.Add(this.m_buttonClose);
			this.Controls.Add(this.m_buttonStopUpdate);
			this.Controls.Add(this.m_progressBar);
			this.Controls.Add(this.m_buttonUpdate);
			this.Controls.Add(this.m_statusBar);
			this.Controls.Add(this.m_groupBox);
			this.Controls.Add(this.m_dtmCtrl);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "DTMCatalogForm";
			this.Text = "DTM Catalog";
			this.Load += new System.EventHandler(this.DtmCatalogFormLoad);
			((System.ComponentModel.ISupportInitialize)(this.m_statusBarPanel)).EndInit();
			this.ResumeLayout(false);

		}
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // release all Objects 
            #region Added Dispose methodes
            if ( _dtmCatalog != null )
                _dtmCatalog.Dispose();
            ReleaseCatalog(_replacedCatalog);
            _replacedCatalog = null;
            #endregion

            // The catalog is disposed on both paths, including from the finalizer; managed
            // components are disposed only on an explicit Dispose.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }

            // Base disposal is always called last, after this class's own resources.
            base.Dispose( disposing );
        }
        #endregion

        #region MICROSOFT Code
		private DTMCatalogCtrl m_dtmCtrl;
        private System.Windows.Forms.GroupBox m_groupBox;
        private System.Windows.Forms.Button m_buttonStopUpdate;
        private System.Windows.Forms.ProgressBar m_progressBar;
        private System.Windows.Forms.Button m_buttonUpdate;
		private System.Windows.Forms.StatusBar m_statusBar;
		private System.Windows.Forms.StatusBarPanel m_statusBarPanel;
		private System.Windows.Forms.Button m_buttonClose;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion
	}
}
