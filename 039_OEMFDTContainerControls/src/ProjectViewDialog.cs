/*
 * Shows an FDT project in a NetworkViewControl and also serves as the environment object that the
 * control and DTMs call back into. Database and communication channel lookups go to the main
 * environment given to the constructor. The GUI and multi-user roles are served by this form
 * itself. The interceptor, extension manager and bus address provider are null. OpenProject must
 * run first: it stores FrameProject, subscribes to its progress and DTM error events, sets up the
 * access-mode label and Save button, and opens the project in the control. On closing, the control
 * must agree before the events are unsubscribed. Errors in button and closing handlers are shown
 * through ExceptionDialog instead of propagating.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using OEMFDTContainer.Controls.Resources;

using OEMFDTContainer.Controls.Project_View;
using System.Globalization;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.Callbacks;
using ResultMessageEnum = OEMFDTContainer.Runtime.Callbacks.DTMDialog.ResultMessageEnum;
using MessageButtonsEnum = OEMFDTContainer.Runtime.Callbacks.DTMDialog.MessageButtonsEnum;
using MessageTypeEnum = OEMFDTContainer.Runtime.Callbacks.DTMDialog.MessageTypeEnum;
using DefaultMessageButtonsEnum = OEMFDTContainer.Runtime.Callbacks.DTMDialog.DefaultMessageButtonsEnum;

namespace OEMFDTContainer.Controls
{
	public class ProjectViewDialog : System.Windows.Forms.Form, IEnvironment, IEnvironmentGui, IMultiUserEnvironment
	{       
        
        /// <summary>
        /// Stored without a check; Database and EnvironmentCommChannels read through it.
        /// </summary>
        private IEnvironment m_mainEnvironment = null;
        
		/// <summary>
		/// Picks the window type in OpenWindow: true gives UserControlHostWindow, false gives
		/// ActiveXHostWindow.
		/// </summary>
		private bool m_useExtendedWindows = true;

		/// <summary>
		/// FrameProject is null and Save is disabled until OpenProject runs. OpenProject enables
		/// Save only for a project that is not read-only.
		/// </summary>
		public ProjectViewDialog(IEnvironment mainEnvironment, bool useExtendedWindows)
        {
            m_useExtendedWindows = useExtendedWindows;
            InitializeComponent();
            this.FrameProject = null;
            m_mainEnvironment = mainEnvironment;
            m_btnSave.Enabled = false;
        }

		private NetworkViewControl m_networkViewControl;
		private System.Windows.Forms.Button m_btnSave;
		private System.Windows.Forms.Button m_btnClose;
		private System.Windows.Forms.ProgressBar m_progressBar;
		private System.Windows.Forms.Label m_progressLabel;
		private System.Diagnostics.EventLog m_eventLog;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label m_accessModeLabel;

		/// <summary>
		/// The wait cursor is restored in finally, so it also returns after a failed save. The
		/// exception is shown to the user rather than escaping the event handler.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs eventArgs)
		{
			Cursor oldCursor = this.Cursor;
			try
			{
				this.Cursor = Cursors.WaitCursor;
				this.SaveProject();
			}
			catch(Exception exception)
			{
				LogEntryPointError(exception, MethodInfo.GetCurrentMethod());
			}
			finally
			{
				this.Cursor = oldCursor;
			}
		}

		private void btnClose_Click(object sender, System.EventArgs eventArgs)
		{
			Cursor oldCursor = this.Cursor;
			try
			{
				this.Cursor = Cursors.WaitCursor;

				// Reading the mode touches FrameProject. Before OpenProject it is null, so the
				// exception is shown and Close is not reached.
				DataAccessModeEnum accessMode = FrameProject.DataAccessMode;

				// Close raises the Closing event, whose handler may still cancel the close.
				this.Close();
			}
			catch(Exception exception)
			{
				LogEntryPointError(exception, MethodInfo.GetCurrentMethod());
			}
			finally
			{
				this.Cursor = oldCursor;
			}
		}

        /// <summary>
        /// With Show true, a Progress of 42 sets the label to "42%" and the bar to 42. With Show
        /// false, both are cleared. Progress must lie within the bar's Minimum..Maximum, or setting
        /// Value throws ArgumentOutOfRangeException.
        /// </summary>
        public void OnFrameProjectProgress(object sender, ProgressEventArgs eventArgs)
        {
            
            if (eventArgs.Show)
            {
                string progress = String.Format(CultureInfo.InvariantCulture, "{0}%", eventArgs.Progress);
                m_progressLabel.Text = progress;
                m_progressBar.Value = eventArgs.Progress;
            }
            else
            {
                m_progressLabel.Text = "";
                m_progressBar.Value = 0;
            }
        }

        private void ProjectViewDialog_Closing(object sender, System.ComponentModel.CancelEventArgs eventArgs)
        {
            Cursor oldCursor = this.Cursor;
            try
            {
                // The control decides whether the project may close. A false result cancels the
                // form's close, and the event handlers stay attached. If CloseProject throws, the
                // error is shown and Cancel is left unset, so the form still closes.
                bool result = this.m_networkViewControl.CloseProject();
                if (result)
                {
                    // Unsubscribing only after a successful close keeps progress and error
                    // reporting working while the project is still open.
                    this.UnregisterFromProjectEvents();
                }
                else
                {
                    eventArgs.Cancel = true;
                }
            }
            catch (Exception exception)
            {
                LogEntryPointError(exception, MethodInfo.GetCurrentMethod());
            }
            finally
            {
                this.Cursor = oldCursor;
            }
        }

        #region Add Callbacks

        /// <summary>
        /// Switches Cursor.Current to the default arrow while the modal error box is up, then
        /// restores it. The box title is "DTM Error: " followed by the DTM id.
        /// </summary>
        public void DTMError(object sender, string dtmID, string message)
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.Default;
            MessageBox.Show(this, message, new StringBuilder("DTM Error: ").Append(dtmID).ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            Cursor.Current = oldCursor;
        }

        #endregion

        #region Callbacks to underlying IEnvironment object

        /// <summary>
        /// IEnvironment.Database
        /// </summary>
        public IDBAdapter2 Database
        {
            // Forwarded to the main environment.
            get { return m_mainEnvironment.Database; }
        }

        /// <summary>
        /// IEnvironment.EnvironmentGui
        /// </summary>
        public IEnvironmentGui EnvironmentGui
        {
            // Returns this form, so GUI callbacks such as OpenWindow and ShowDialog land here.
            get { return this; }
        }

        /// <summary>
        /// IEnvironment.EnvironmentCommChannels
        /// </summary>
        public IEnvironmentCommChannels EnvironmentCommChannels
        {
            get { return m_mainEnvironment.EnvironmentCommChannels; }
        }

        /// <summary>
        /// IEnvironment.MultiUserEnvironment
        /// </summary>
        public IMultiUserEnvironment MultiUserEnvironment
        {
            // Returns this form, so DTMDataSynchronizationFailed below handles multi-user
            // callbacks.
            get { return this; }
        }

        /// <summary>
        /// IEnvironment.CallbackInterceptor
        /// </summary>
        public IDTMCallbackInterceptor CallbackInterceptor
        {
            // Returning null for this and the next two members means no interceptor, extension
            // manager or custom bus address provider is offered.
            get { return null; }
        }

        /// <summary>
        /// IEnvironment.ClrExtensionManager
        /// </summary>
        public IClrExtensionManager ClrExtensionManager
        {
            get { return null; }
        }

        /// <summary>
        /// IEnvironment.CustomBusAddressProvider
        /// </summary>
        public ICustomBusAddressProvider CustomBusAddressProvider
        {
            get { return null; }
        }

        #endregion

        #region Callbacks to underlying IMultiUserEnvironment object

        /// <summary>
        /// IMultiUserEnvironment.DTMSynchronyzationFailed 
        /// </summary>
        public bool DTMDataSynchronizationFailed(string dtmID)
        {
            // Looks up the DTM by id in the open project, so FrameProject must be set. The message
            // joins three resource texts with newlines: the DTM type name and TAG go into the
            // first one.
            IDTMListItem dtm = FrameProject.DTMs[dtmID];
            StringBuilder message = new StringBuilder();
            message.AppendFormat(VisualControls.ProjectViewDialogDtmDataHasBeenChanged, dtm.DTMTypeInfo.Name, dtm.TAG);
            message.Append("\n");
            message.Append(VisualControls.ProjectViewDialogDtmDoesNotSupportDataSynchronization);
            message.Append("\n");
            message.Append(VisualControls.ProjectViewDialogAskForRestartOfDtm);
            DialogResult result = MessageBox.Show(this, message.ToString(), VisualControls.ProjectViewDialogDtmDataSynchronizationFailed,
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            // True only when the user answers Yes.
            return (result == DialogResult.Yes);
        }

        #endregion

        #region Callbacks to underlying IEnvironmentGui object

        /// <summary>
        /// IEnvironmentGui.OpenWindow
        /// </summary>
        public IEnvironmentWindow OpenWindow(string dtmID, string caption, string functionID, bool isDefaultOfflineWindow, bool isDefaultOnlineWindow, bool captionIsApplicationID, bool sizable, IEnvironmentWindowCallback callback)
        {
            // Only dtmID, caption, sizable and callback are passed on. The function id,
            // default-window flags and captionIsApplicationID do not affect the result.
            IEnvironmentWindow newWindow;

            if (m_useExtendedWindows)
            {
                newWindow = new UserControlHostWindow(dtmID, caption, sizable, callback);
            }
            else
            {
                newWindow = new ActiveXHostWindow(dtmID, caption, sizable, callback, false);
            }

            return newWindow;
        }

        /// <summary>
        /// IEnvironmentGui.OpenDialog
        /// </summary>
        IEnvironmentDialog IEnvironmentGui.OpenDialog(string dtmID, string caption, bool captionIsApplicationID, bool sizable, IEnvironmentWindowCallback callback)
        {
            // Always creates an ActiveXHostWindow with its last argument true, whatever
            // m_useExtendedWindows says. Being an explicit interface member, it is reachable only
            // through IEnvironmentGui.
            return new ActiveXHostWindow(dtmID, caption, sizable, callback, true);
        }

        /// <summary>
        /// IEnvironmentGui.ShowProgress
        /// </summary>
        public Fdt.Frame.Ui.IProgressUi ShowProgress(string dtmId, string caption, Fdt.Frame.Ui.CancelEventHandler cancelCallback)
        {
            // Called off the UI thread, the call is marshalled through Invoke and re-entered on
            // the UI thread, where InvokeRequired is false. The dialog built there is returned
            // through the object result.
            if (InvokeRequired)
            {
                object result = this.Invoke(new Func<Fdt.Frame.Ui.IProgressUi>(() => ShowProgress(dtmId, caption, cancelCallback)));
				return (result as Fdt.Frame.Ui.IProgressUi);
            }

            ProgressDialog progressDialog = new ProgressDialog();
            progressDialog.Initialize(dtmId, caption, cancelCallback);
            // Shown modeless, so this call returns at once and the caller drives the dialog
            // through the returned IProgressUi.
            progressDialog.Show();

            return progressDialog;
        }

        /// <summary>
        /// IEnvironmentGui.GetWindowCaption
        /// </summary>
        string IEnvironmentGui.GetWindowCaption(string dtmID, string defaultCaption, bool defaultCaptionIsApplicationID)
        {
            // Returns the caller's default caption unchanged.
            return defaultCaption;
        }

        /// <summary>
        /// IEnvironmentGui.NotifyUiFunctionFailedToClose
        /// </summary>
        public bool NotifyUiFunctionFailedToClose(string dtmId, Cynorix.Dtm.Functions.UiFunction uiFunction, string dtmTag, bool unexpectedError)
        {
            // Placeholder {0} takes "unexpected " or "expected ", {1} takes an empty string or the
            // FDT-behavior note, and {2} takes the closing question or nothing. The label and tag
            // are joined into the text before formatting.
            string text = "Closing the UI failed. An {0}error {1}ocurred.\n\nUI Function: " + uiFunction.Label + "\nDTM Tag: " + dtmTag + "{2}";
            string caption = "UI Function Failed to Close";
            if (unexpectedError)
            {
                text = String.Format(text, "unexpected ", "", "\n\nYou can force closing the UI which may take some moments due to timeouts and may leave the DTM, UI and / or application in an unstable state.\n\nDo you want to force the closure of this user interface?");
                // No is preset as the default button, so Enter does not force the closure. Only a
                // Yes answer returns true.
                DialogResult result = MessageBox.Show(this, text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                return (result == DialogResult.Yes);
            }
            else
            {
                text = String.Format(text, "expected ", "- according FDT behavior - ", "");
                // An OK-only box cannot return Yes, so this branch returns false.
                DialogResult result = MessageBox.Show(this, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return (result == DialogResult.Yes);
            }
        }

        /// <summary>
        /// IEnvironmentGui.ShowDialog
        /// </summary>
        public ResultMessageEnum ShowDialog(string dtmID, string text, string caption,
            MessageButtonsEnum buttons, MessageTypeEnum icon,
            DefaultMessageButtonsEnum defaultButton, string helpFile, string helpContext)
        {
            // These defaults (OK, no icon, first button) stay in effect for any enum value the
            // switches below do not list.
            MessageBoxButtons msgButtons = MessageBoxButtons.OK;
            MessageBoxIcon msgIcon = MessageBoxIcon.None;
            MessageBoxDefaultButton msgDefaultButton = MessageBoxDefaultButton.Button1;

            switch (icon)
            {
                case MessageTypeEnum.msgError:
                    msgIcon = MessageBoxIcon.Error;
                    break;
                case MessageTypeEnum.msgInformation:
                    msgIcon = MessageBoxIcon.Information;
                    break;
                case MessageTypeEnum.msgQuestion:
                    msgIcon = MessageBoxIcon.Question;
                    break;
                case MessageTypeEnum.msgExclamation:
                    // msgExclamation maps to Warning, which shows the exclamation icon.
                    msgIcon = MessageBoxIcon.Warning;
                    break;
            }
            switch (buttons)
            {
                case MessageButtonsEnum.msgButtonsAbortRetryIgnore:
                    msgButtons = MessageBoxButtons.AbortRetryIgnore;
                    break;
                case MessageButtonsEnum.msgButtonsOK:
                    msgButtons = MessageBoxButtons.OK;
                    break;
                case MessageButtonsEnum.msgButtonsOKCancel:
                    msgButtons = MessageBoxButtons.OKCancel;
                    break;
                case MessageButtonsEnum.msgButtonsRetryCancel:
                    msgButtons = MessageBoxButtons.RetryCancel;
                    break;
                case MessageButtonsEnum.msgButtonsYesNo:
                    msgButtons = MessageBoxButtons.YesNo;
                    break;
                case MessageButtonsEnum.msgButtonsYesNoCancel:
                    msgButtons = MessageBoxButtons.YesNoCancel;
                    break;
            }
            switch (defaultButton)
            {
                case DefaultMessageButtonsEnum.msgDefaultButtons1:
                    msgDefaultButton = MessageBoxDefaultButton.Button1;
                    break;
                // The second button is made default only for OKCancel, RetryCancel and
                // YesNoCancel. For YesNo with msgDefaultButtons2 the default stays Button1.
                case DefaultMessageButtonsEnum.msgDefaultButtons2:
                    switch (buttons)
                    {
                        case MessageButtonsEnum.msgButtonsOKCancel:
                        case MessageButtonsEnum.msgButtonsRetryCancel:
                            msgDefaultButton = MessageBoxDefaultButton.Button2;
                            break;
                        case MessageButtonsEnum.msgButtonsYesNoCancel:
                            msgDefaultButton = MessageBoxDefaultButton.Button2;
                            break;
                    }
                    break;
                case DefaultMessageButtonsEnum.msgDefaultButtons3:
                    msgDefaultButton = MessageBoxDefaultButton.Button3;
                    break;
                case DefaultMessageButtonsEnum.msgDefaultButtonsCancel:
                    // Cancel is the third button of YesNoCancel and the second of the other sets.
                    msgDefaultButton = buttons == MessageButtonsEnum.msgButtonsYesNoCancel ? MessageBoxDefaultButton.Button3 : MessageBoxDefaultButton.Button2;
                    break;
                // Ignore is the third button of AbortRetryIgnore. For any other button set, the
                // first button is used.
                case DefaultMessageButtonsEnum.msgDefaultButtonsIgnore:
                    msgDefaultButton = buttons == MessageButtonsEnum.msgButtonsAbortRetryIgnore ? MessageBoxDefaultButton.Button3 : MessageBoxDefaultButton.Button1;
                    break;
                // No is the second button in YesNo and YesNoCancel. RetryCancel has no No, so the
                // first button is used. For example, YesNoCancel gives Button2.
                case DefaultMessageButtonsEnum.msgDefaultButtonsNo:
                    if (buttons == MessageButtonsEnum.msgButtonsRetryCancel)
                    {
                        msgDefaultButton = MessageBoxDefaultButton.Button1;
                    }
                    else
                    {
                        msgDefaultButton = MessageBoxDefaultButton.Button2;
                    }
                    break;
                case DefaultMessageButtonsEnum.msgDefaultButtonsOK1:
                    msgDefaultButton = MessageBoxDefaultButton.Button1;
                    break;
            }

            DialogResult result = MessageBox.Show(this, text, caption, msgButtons, msgIcon, msgDefaultButton);

            ResultMessageEnum msgResult;
            // Converts the WinForms result back to the DTM enum. Any result not listed, such as
            // None, becomes msgResultNone.
            switch (result)
            {
                case DialogResult.Abort:
                    msgResult = ResultMessageEnum.msgResultAbort;
                    break;
                case DialogResult.Cancel:
                    msgResult = ResultMessageEnum.msgResultCancel;
                    break;
                case DialogResult.Ignore:
                    msgResult = ResultMessageEnum.msgResultIgnore;
                    break;
                case DialogResult.No:
                    msgResult = ResultMessageEnum.msgResultNo;
                    break;
                case DialogResult.OK:
                    msgResult = ResultMessageEnum.msgResultOk;
                    break;
                case DialogResult.Retry:
                    msgResult = ResultMessageEnum.msgResultRetry;
                    break;
                case DialogResult.Yes:
                    msgResult = ResultMessageEnum.msgResultYes;
                    break;
                default:
                    msgResult = ResultMessageEnum.msgResultNone;
                    break;
            }

            return msgResult;
        }

        #endregion

        #region LogEntryPointError

        /// <summary>
        /// Shows the exception in a dialog owned by this form. The method argument does not change
        /// what is shown.
        /// </summary>
        private void LogEntryPointError(Exception except, MethodBase method)
        {
            ExceptionDialog.Show(except, this);
        }

        #endregion

        #region Register/Unregister ProjectEvent handlers

        /// <summary>
        /// FrameProject must be set first. The DTM events object is cast to DTMProxyEvents, so
        /// another implementation throws InvalidCastException here.
        /// </summary>
        private void RegisterForProjectEvents()
        {
            this.FrameProject.Events.Progress += new ProgressEventHandler(OnFrameProjectProgress);
            ((DTMProxyEvents)this.FrameProject.DTMs.Events).DTMError += new DTMErrorEventHandler(DTMError);
        }

        private void UnregisterFromProjectEvents()
        {
            // Removing a new delegate works because delegates with the same target and method
            // compare equal, so this detaches the handlers added in RegisterForProjectEvents.
            this.FrameProject.Events.Progress -= new ProgressEventHandler(OnFrameProjectProgress);
            ((DTMProxyEvents)this.FrameProject.DTMs.Events).DTMError -= new DTMErrorEventHandler(DTMError);
        }

        #endregion

		/// <summary>
		/// ProjectSaved is raised only if the control's save returns without throwing.
		/// </summary>
		private void SaveProject()
		{
			this.m_networkViewControl.SaveProject(false);
			this.OnProjectSaved();
		}

		public OEMFDTContainer.Controls.INetworkViewControl NetworkViewControl
		{
			get {return this.m_networkViewControl;}
		}

		/// <summary>
		/// Null until OpenProject assigns it; only this class can set it.
		/// </summary>
		public IFrameProject FrameProject
		{get; private set;}

		/// <summary>
		/// FrameProject is assigned before RegisterForProjectEvents, which reads it. Events are
		/// attached before the control opens the project, so progress raised during opening reaches
		/// the bar. There is no catch, so failures reach the caller after the cursor is restored.
		/// </summary>
		public void OpenProject(IFrameProject frameProject, IRuntimeFrame container, string projectName, string xmlFunctionTemplate)
		{
			Cursor oldCursor = this.Cursor;
			this.Cursor = Cursors.WaitCursor;
			try
			{
                this.Text = projectName;
				this.FrameProject = frameProject;
                this.RegisterForProjectEvents();
				m_accessModeLabel.Text = FrameProject.DataAccessMode.ToString();
				// Save stays disabled for a read-only project.
				m_btnSave.Enabled = (FrameProject.DataAccessMode != DataAccessModeEnum.dataModeReadOnly);
				this.m_networkViewControl.OpenProject(this, frameProject, container, xmlFunctionTemplate);
			}
			finally
			{
				this.Cursor = oldCursor;
			}
		}

		/// <summary>
		/// The event is raised when the project has been saved
		/// </summary>
		public event EventHandler ProjectSaved;

		/// <summary>
		/// Raises the event
		/// </summary>
		private void OnProjectSaved()
		{
			// The event field is null when nobody has subscribed, so it is checked before
			// invoking.
			if(this.ProjectSaved != null)
			{
				this.ProjectSaved(this, EventArgs.Empty);
			}
		}

        #region InitializeComponent
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( ProjectViewDialog ) );
            this.m_btnSave = new System.Windows.Forms.Button();
            this.m_btnClose = new System.Windows.Forms.Button();
            this.m_progressBar = new System.Windows.Forms.ProgressBar();
            this.m_progressLabel = new System.Windows.Forms.Label();
            this.m_eventLog = new System.Diagnostics.EventLog();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_accessModeLabel = new System.Windows.Forms.Label();
            this.m_networkViewControl = new OEMFDTContainer.Controls.NetworkViewControl();
            ((System.ComponentModel.ISupportInitialize)(this.m_eventLog)).BeginInit();
            this.SuspendLayout();
            //
            // m_btnSave
            //
            resources.ApplyResources( this.m_btnSave, "m_btnSave" );
            this.m_btnSave.Name = "m_btnSave";
            this.m_btnSave.Click += new System.EventHandler( this.btnSave_Click );
            //
            // m_btnClose
            //
            resources.ApplyResources( this.m_btnClose, "m_btnClose" );
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.Click += new System.EventHandler( this.btnClose_Click );
            //
            // m_progressBar
            //
            resources.ApplyResources( this.m_progressBar, "m_progressBar" );
            this.m_progressBar.Name = "m_progressBar";
            //
            // m_progressLabel
            //
            resources.ApplyResources( this.m_progressLabel, "m_progressLabel" );
            this.m_progressLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_progressLabel.Name = "m_progressLabel";
            //
            // m_eventLog
            //
            this.m_eventLog.SynchronizingObject = this;
            //
            // groupBox1
            //
            resources.ApplyResources( this.groupBox1, "groupBox1" );
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            //
            // m_accessModeLabel
            //
            resources.ApplyResources( this.m_accessModeLabel, "m_accessModeLabel" );
            this.m_accessModeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_accessModeLabel.Name = "m_accessModeLabel";
            //
            // m_networkViewControl
            //
            this.m_networkViewControl.AllowLeftClickEdit = true;
            resources.ApplyResources( this.m_networkViewControl, "m_networkViewControl" );
            this.m_networkViewControl.Name = "m_networkViewControl";
            this.m_networkViewControl.UseDeviceIcons = true;
            //
            // ProjectViewDialog
            //
            resources.ApplyResources( this, "$this" );
            this.Controls.Add( this.m_accessModeLabel );
            this.Controls.Add( this.groupBox1 );
            this.Controls.Add( this.m_progressLabel );
            this.Controls.Add( this.m_progressBar );
            this.Controls.Add( this.m_btnClose );
            this.Controls.Add( this.m_btnSave );
            this.Controls.Add( this.m_networkViewControl );
            this.Name = "ProjectViewDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Closing += new System.ComponentModel.CancelEventHandler( this.ProjectViewDialog_Closing );
            ((System.ComponentModel.ISupportInitialize)(this.m_eventLog)).EndInit();
            this.ResumeLayout( false );

        }
        #endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not from the finalizer
			// path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
