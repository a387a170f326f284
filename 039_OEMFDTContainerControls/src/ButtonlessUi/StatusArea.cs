/*
 * A WinForms user control that mirrors DTM status from an IUiStatusFacade onto six status-strip
 * labels: connection state, communication activity, data source, instance data set modification,
 * parameter summary and service mode. After construction, Initialize must be called with the
 * facade. It subscribes to the facade's change events and then refreshes each label once. Every
 * event handler ignores its arguments and calls the matching Update method. That method moves to
 * the UI thread through Invoke, reads the current facade property through SafeGet, and leaves the
 * label untouched if the read throws. A one-second timer alternates two images while communication
 * is active, and Dispose unsubscribes and stops it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using Cynorix.ClrExtension;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Ui;

namespace OEMFDTContainer.Controls.ButtonlessUi
{
    /// <summary>
    /// Implements a status bar that shows the DTM status.
    /// </summary>
    public class StatusArea : UserControl
    {
        #region Fields
        /// <summary>
        /// Stays null until Initialize runs; while it is null every Update method returns at once
        /// and ConnectEvents does nothing.
        /// </summary>
        IUiStatusFacade _uiStatus;
        /// <summary>
        /// Counts timer ticks since communication last started; its parity chooses the image index,
        /// so it is reset to 0 on each start.
        /// </summary>
        int _commInProgressTickCount;
        private StatusStrip _statusStrip;
        private ToolStripStatusLabel _connectionState;
        private ToolStripStatusLabel _communicationInProgress;
        private Timer _communicationIconTimer;
        private ToolStripStatusLabel _dataSource;
        private ToolStripStatusLabel _instanceDataSetState;
        private ToolStripStatusLabel _parameterState;
        private ToolStripStatusLabel _directMode;
        /// <summary>
        /// Owns the timer and the lazily built image list, so disposing it in Dispose releases
        /// both.
        /// </summary>
        private IContainer components;
        #endregion

        #region Construction and Destruction
        public StatusArea()
        {
            InitializeComponent();
            // The timer only exists after InitializeComponent, so the handler is attached here and
            // stays attached for the control's lifetime.
            _communicationIconTimer.Tick += HandleCommunicationIconTimerTick;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Called by the client to notify the control that the client
        /// UI status facade is ready for use.
        /// </summary>
        public void Initialize(IUiStatusFacade uiStatus)
        {
            _uiStatus = uiStatus;
            // Events are connected before the current values are read, so a change that happens
            // during the initial refresh still reaches a handler.
            ConnectEvents(true);

            // Update the icons as required.
            UpdateConnectionState();
            UpdateCommunicationInProgress();
            UpdateDataSource();
            UpdateInstanceDataSetState();
            UpdateSummarizedParameterState();
            UpdateServiceMode();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Receives the exceptions swallowed by SafeGet; its body does nothing with them.
        /// </summary>
        static void LogExcepiton(Exception exception)
        {
            // Not handled currently.
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        static T SafeGet<T>(Func<T> getter, out bool succeed)
        {
            var result = default(T);
            succeed = false;
            try
            {
                result = getter.Invoke();
                succeed = true;
            }
            catch (Exception exception)
            {
                LogExcepiton(exception);
            }
            return result;
        }


        /// <summary>
        /// Builds the image list only on the first call, while the strip has none. Index 0 is the
        /// normal icon and index 1 the rotated one, which the timer tick alternates between.
        /// </summary>
        private void InitCommInProgressImages()
        {
            if (_statusStrip.ImageList == null)
            {
                var image1 = Icons.StatusAreaIcons.CommunicationInProgress;
                var image2 = Icons.StatusAreaIcons.CommunicationInProgressRotated;
                var imageList = new ImageList(components);
                imageList.Images.Add(image1);
                imageList.Images.Add(image2);

                // The label's ImageIndex resolves against the owning strip's ImageList, so the
                // list must be set here before any index is assigned.
                _statusStrip.ImageList = imageList;
            }
        }

        /// <summary>
        /// With true it adds one handler per facade event; with false it stops the timer and
        /// removes them. Each call with true adds another subscription, and a single false call
        /// removes only one.
        /// </summary>
        private void ConnectEvents(bool connect)
        {
            if (_uiStatus == null)
            {
                return;
            }

            if (connect)
            {
                _uiStatus.CommunicationInProgressChanged += HandleCommunicationInProgressChanged;
                _uiStatus.DataSourceChanged += HandleDataSourceChanged;
                _uiStatus.ModifiedInDtmChanged += HandleModifiedInDtmChanged;
                _uiStatus.ParametersSummaryStateChanged += HandleParametersSummaryStateChanged;
                _uiStatus.OnlineStateChanged += HandleOnlineStateChanged;
                _uiStatus.ServiceModeActiveChanged += HandleServiceModeActiveChanged;
            }
            else
            {
                // The timer is stopped so no further tick changes the label once status updates
                // are no longer received.
                if (_communicationIconTimer.Enabled)
                {
                    _communicationIconTimer.Stop();
                }
                _uiStatus.CommunicationInProgressChanged -= HandleCommunicationInProgressChanged;
                _uiStatus.DataSourceChanged -= HandleDataSourceChanged;
                _uiStatus.ModifiedInDtmChanged -= HandleModifiedInDtmChanged;
                _uiStatus.ParametersSummaryStateChanged -= HandleParametersSummaryStateChanged;
                _uiStatus.OnlineStateChanged -= HandleOnlineStateChanged;
                _uiStatus.ServiceModeActiveChanged -= HandleServiceModeActiveChanged;
            }
        }

        /// <summary>
        /// Automatically sets the width of the data source label to 16 if
        /// there's no image to show and the text is either empty or null.
        /// </summary>
        private void UpdateAutoSizeDataSource()
        {
            // This is checked before Invoke because marshalling to a disposed control would throw.
            if (IsDisposed)
            {
                return;
            }

            if (InvokeRequired)
            {
                // Invoke is synchronous, so the caller continues only after the UI thread has
                // rerun this method.
                Invoke(new Action(UpdateAutoSizeDataSource));
                return;
            }

            // The label sizes itself only when it has something to show. Example: the default data
            // source case sets Image null and Text empty, so AutoSize becomes false and the width
            // is fixed at 16.
            _dataSource.AutoSize = _dataSource.Image != null || !string.IsNullOrEmpty(_dataSource.Text);
            if (!_dataSource.AutoSize)
            {
                _dataSource.Width = 16;
            }
        }

        /// <summary>
        /// Automatically sets the width of the connection state label to 16
        /// if there's no image to show and the text is either empty or null.
        /// </summary>
        private void UpdateAutoSizeConnectionState()
        {
            if (IsDisposed)
            {
                return;
            }

            if (InvokeRequired)
            {
                Invoke(new Action(UpdateAutoSizeConnectionState));
                return;
            }

            // Uses the same rule as the data source label: fit to content when there is an image
            // or text, otherwise collapse to a fixed 16 pixels.
            _connectionState.AutoSize = _connectionState.Image != null || !string.IsNullOrEmpty(_connectionState.Text);
            if (!_connectionState.AutoSize)
            {
                _connectionState.Width = 16;
            }
        }

        private void UpdateCommunicationInProgress()
        {
            // The same guard, marshal, read and check-succeed sequence is used by each Update
            // method that follows.
            if (_uiStatus == null || IsDisposed)
            {
                return;
            }

            if (InvokeRequired)
            {
                Invoke(new Action(UpdateCommunicationInProgress));
                return;
            }

            bool succeed;
            bool communicationInProgress =
                SafeGet(() => _uiStatus.CommunicationInProgress, out succeed);

            // A failed read keeps whatever the label showed before, instead of showing a default
            // value.
            if (!succeed)
            {
                return;
            }

            // On start, index 0 and count 0 are set together, so the first tick raises the count
            // to 1 and shows the rotated image.
            if (communicationInProgress)
            {
                InitCommInProgressImages();
                _commInProgressTickCount = 0;
                _communicationInProgress.ImageIndex = 0;
                _communicationIconTimer.Start();
            }
            else
            {
                _communicationIconTimer.Stop();
                // Index -1 selects no image, which clears the icon while the label keeps its fixed
                // 32-pixel width.
                _communicationInProgress.ImageIndex = -1;
            }
        }

        private void UpdateConnectionState()
        {
            if (_uiStatus == null || IsDisposed)
            {
                return;
            }

            if (InvokeRequired)
            {
                Invoke(new Action(UpdateConnectionState));
                return;
            }

            bool succeed;
            OnlineState onlineState = SafeGet(() => _uiStatus.OnlineState, out succeed);

            if (!succeed)
            {
                return;
            }

            // Connecting and ConnectedCheckingDevice share the Connecting icon and differ only in
            // text and tooltip. Any value not listed falls to the Disconnected presentation.
            switch (onlineState)
            {
                case OnlineState.StandBy:
                    _connectionState.Image = Icons.StatusAreaIcons.StandBy;
                    _connectionState.Text = Texts.DTMConnectionStates.StandBy;
                    _connectionState.ToolTipText = Texts.DTMConnectionStates.TooltipStandBy;
                    break;
                case OnlineState.Connecting:
                    _connectionState.Image = Icons.StatusAreaIcons.Connecting;
                    _connectionState.Text = Texts.DTMConnectionStates.Connecting;
                    _connectionState.ToolTipText = Texts.DTMConnectionStates.TooltipConnecting;
                    break;
                case OnlineState.ConnectedCheckingDevice:
                    _connectionState.Image = Icons.StatusAreaIcons.Connecting;
                    _connectionState.Text = Texts.DTMConnectionStates.ConnectedCheckingDevice;
                    _connectionState.ToolTipText = Texts.DTMConnectionStates.TooltipConnectedCheckingDevice;
                    break;
                case OnlineState.Connected:
                    _connectionState.Image = Icons.StatusAreaIcons.Connected;
                    _connectionState.Text = Texts.DTMConnectionStates.Connected;
                    _connectionState.ToolTipText = Texts.DTMConnectionStates.TooltipConnected;
                    break;
                case OnlineState.Disconnecting:
                    _connectionState.Image = Icons.StatusAreaIcons.Disconnecting;
                    _connectionState.Text = Texts.DTMConnectionStates.Disconnecting;
                    _connectionState.ToolTipText = Texts.DTMConnectionStates.TooltipDisconnecting;
                    break;

                case OnlineState.Disturbed:
                    _connectionState.Image = Icons.StatusAreaIcons.DisconnectedDisturbed;
                    _connectionState.Text = Texts.DTMConnectionStates.Disturbed;
                    _connectionState.ToolTipText = Texts.DTMConnectionStates.TooltipDisturbed;
                    break;

                default:
                    _connectionState.Image = Icons.StatusAreaIcons.Disconnected;
                    _connectionState.Text = Texts.DTMConnectionStates.Disconnected;
                    _connectionState.ToolTipText = Texts.DTMConnectionStates.TooltipDisconnected;
                    break;
            }

            // Called after the image and text are set, because auto-size depends on both.
            UpdateAutoSizeConnectionState();
        }
        private void UpdateDataSource()
        {
            if (_uiStatus == null || IsDisposed)
            {
                return;
            }

            if (InvokeRequired)
            {
                Invoke(new Action(UpdateDataSource));
                return;
            }

            bool succeed;
            DataSource dataSource = SafeGet(() => _uiStatus.DataSource, out succeed);

            if (!succeed)
            {
                return;
            }

            // The three locked variants share the Locked icon and are told apart only by their
            // text. An unlisted value clears both image and text.
            switch (dataSource)
            {
                case DataSource.DataSet:
                    _dataSource.Image = Icons.StatusAreaIcons.DataSet;
                    _dataSource.Text = Texts.DTMDataSources.DataSet;
                    break;
                case DataSource.DataSetLocked:
                    _dataSource.Image = Icons.StatusAreaIcons.Locked;
                    _dataSource.Text = Texts.DTMDataSources.DataSetLocked;
                    break;
                case DataSource.Device:
                    _dataSource.Image = Icons.StatusAreaIcons.Device;
                    _dataSource.Text = Texts.DTMDataSources.Device;
                    break;
                case DataSource.DeviceLocked:
                    _dataSource.Image = Icons.StatusAreaIcons.Locked;
                    _dataSource.Text = Texts.DTMDataSources.DeviceLocked;
                    break;
                case DataSource.DeviceAndDataSet:
                    _dataSource.Image = Icons.StatusAreaIcons.DeviceDataSet;
                    _dataSource.Text = Texts.DTMDataSources.DeviceAndDataSet;
                    break;
                case DataSource.DeviceAndDataSetLocked:
                    _dataSource.Image = Icons.StatusAreaIcons.Locked;
                    _dataSource.Text = Texts.DTMDataSources.DeviceAndDataSetLocked;
                    break;
                default:
                    _dataSource.Image = null;
                    _dataSource.Text = string.Empty;
                    break;
            }

            UpdateAutoSizeDataSource();
        }

        private void UpdateServiceMode()
        {
            if (_uiStatus == null || IsDisposed)
            {
                return;
            }

            if (InvokeRequired)
            {
                Invoke(new Action(UpdateServiceMode));
                return;
            }

            bool succeed;
            var isInServiceMode = SafeGet(() => _uiStatus.ServiceModeIsActive, out succeed);

            if (!succeed)
            {
                return;
            }

            // The label has no text, so outside service mode it shows nothing.
            _directMode.Image = isInServiceMode ? Icons.StatusAreaIcons.DirectMode : null;
        }

        private void UpdateInstanceDataSetState()
        {
            if (_uiStatus == null || IsDisposed)
            {
                return;
            }

            if (InvokeRequired)
            {
                Invoke(new Action(UpdateInstanceDataSetState));
                return;
            }

            bool succeed;
            ModificationInDtm modifiedInDtmValue =
                SafeGet(() => _uiStatus.ModifiedInDtm, out succeed);

            if (!succeed)
            {
                return;
            }

            // Only Modified shows an icon; every other value clears it.
            if (modifiedInDtmValue == ModificationInDtm.Modified)
            {
                _instanceDataSetState.Image = Icons.StatusAreaIcons.DataSetUnequalDevice;
            }
            else
            {
                _instanceDataSetState.Image = null;
            }
        }

        private void UpdateSummarizedParameterState()
        {
            if (_uiStatus == null || IsDisposed)
            {
                return;
            }

            if (InvokeRequired)
            {
                Invoke(new Action(UpdateSummarizedParameterState));
                return;
            }

            bool succeed;
            ParametersSummaryState parametersSummaryState =
                SafeGet(() => _uiStatus.ParameterSummaryState, out succeed);

            if (!succeed)
            {
                return;
            }

            // AllValuesValid and any unlisted state both clear the icon; only the three problem
            // states show one.
            switch (parametersSummaryState)
            {
                case ParametersSummaryState.ContainsInsecureValue:
                    _parameterState.Image = Icons.StatusIcons.InsecureValue;
                    break;
                case ParametersSummaryState.ContainsInvalidValue:
                    _parameterState.Image = Icons.StatusIcons.InvalidValue;
                    break;
                case ParametersSummaryState.ContainsValueChangedByUser:
                    _parameterState.Image = Icons.StatusIcons.ValueIsChangedByUser;
                    break;
                case ParametersSummaryState.AllValuesValid:
                    _parameterState.Image = null;
                    break;
                default:
                    _parameterState.Image = null;
                    break;
            }
        }

        #endregion

        #region Handlers
        private void HandleCommunicationIconTimerTick(object sender, EventArgs e)
        {
            // Toggle the communication icon.
            _commInProgressTickCount++;
            // Example with the 1000 ms interval: tick 1 gives index 1 (rotated), tick 2 gives
            // index 0 (normal), so the image flips once per second.
            _communicationInProgress.ImageIndex = _commInProgressTickCount % 2;
        }

        /// <summary>
        /// The event arguments are ignored; the label always reflects the facade property read at
        /// update time, not the value carried by the event.
        /// </summary>
        private void HandleCommunicationInProgressChanged(Guid dtmSystemTag, bool isCommunicating)
        {
            UpdateCommunicationInProgress();
        }

        private void HandleDataSourceChanged(DataSource newDataSource)
        {
            UpdateDataSource();
        }

        private void HandleModifiedInDtmChanged(Guid dtmSystemTag, bool modifiedInDtm)
        {
            UpdateInstanceDataSetState();
        }

        private void HandleParametersSummaryStateChanged(ParametersSummaryState newSummaryState)
        {
            UpdateSummarizedParameterState();
        }

        /// <summary>
        /// The communication error argument is not shown. Only the state read back from the facade
        /// determines the display.
        /// </summary>
        private void HandleOnlineStateChanged(Guid dtmSystemTag,
            OnlineState onlineState, CommunicationError error)
        {
            UpdateConnectionState();
        }

        private void HandleServiceModeActiveChanged(bool serviceModeIsActive, string descriptor)
        {
            UpdateServiceMode();
        }

        #endregion

        #region Overridden methods
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Handlers are removed and the timer is stopped before the components are
                // disposed, so no event or tick reaches a disposed label.
                ConnectEvents(false);

                if (components != null)
                {
                    // Disposes the timer and, if it was created, the image list, since both were
                    // built with this container.
                    components.Dispose();
                    components = null;
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Every label starts with AutoSize off at a fixed size: 24 pixels for connection and data
        /// source, 32 for the image-only labels. The timer interval is 1000 ms, and item tooltips
        /// are enabled so the connection state tooltip appears.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Windows.Forms.ToolStripItem.set_Text(System.String)")]
        private void InitializeComponent()
        {
            components = new Container();
            _statusStrip = new StatusStrip();
            _connectionState = new ToolStripStatusLabel();
            _communicationInProgress = new ToolStripStatusLabel();
            _dataSource = new ToolStripStatusLabel();
            _instanceDataSetState = new ToolStripStatusLabel();
            _parameterState = new ToolStripStatusLabel();
            _directMode = new ToolStripStatusLabel();
            _communicationIconTimer = new Timer(components);
            _statusStrip.SuspendLayout();
            SuspendLayout();
            //
            // _statusStrip
            //
            _statusStrip.Items.AddRange(new ToolStripItem[]
            {
                _connectionState,
                _communicationInProgress,
                _dataSource,
                _instanceDataSetState,
                _parameterState,
                _directMode
            });
            _statusStrip.Location = new Point(0, -2);
            _statusStrip.Name = "_statusStrip";
            _statusStrip.ShowItemToolTips = true;
            _statusStrip.Size = new Size(606, 24);
            _statusStrip.SizingGrip = false;
            _statusStrip.TabIndex = 0;
            //
            // _connectionState
            //
            _connectionState.AutoSize = false;
            _connectionState.BackColor = SystemColors.Control;
            _connectionState.BorderSides = ToolStripStatusLabelBorderSides.Right;
            _connectionState.ImageScaling = ToolStripItemImageScaling.None;
            _connectionState.Name = "_connectionState";
            _connectionState.Padding = new Padding(0, 0, 8, 0);
            _connectionState.Size = new Size(24, 19);
            //
            // _communicationInProgress
            //
            _communicationInProgress.AutoSize = false;
            _communicationInProgress.BorderSides = ToolStripStatusLabelBorderSides.Right;
            _communicationInProgress.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _communicationInProgress.ImageScaling = ToolStripItemImageScaling.None;
            _communicationInProgress.Name = "_communicationInProgress";
            _communicationInProgress.Size = new Size(32, 19);
            //
            // _dataSource
            //
            _dataSource.AutoSize = false;
            _dataSource.BorderSides = ToolStripStatusLabelBorderSides.Right;
            _dataSource.ImageScaling = ToolStripItemImageScaling.None;
            _dataSource.Name = "_dataSource";
            _dataSource.Padding = new Padding(0, 0, 8, 0);
            _dataSource.Size = new Size(24, 19);
            //
            // _instanceDataSetState
            //
            _instanceDataSetState.AutoSize = false;
            _instanceDataSetState.BorderSides = ToolStripStatusLabelBorderSides.Right;
            _instanceDataSetState.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _instanceDataSetState.ImageScaling = ToolStripItemImageScaling.None;
            _instanceDataSetState.Name = "_instanceDataSetState";
            _instanceDataSetState.Size = new Size(32, 19);
            //
            // _parameterState
            //
            _parameterState.AutoSize = false;
            _parameterState.BorderSides = ToolStripStatusLabelBorderSides.Right;
            _parameterState.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _parameterState.ImageScaling = ToolStripItemImageScaling.None;
            _parameterState.Name = "_parameterState";
            _parameterState.Size = new Size(32, 19);
            //
            // _directMode
            //
            _directMode.AutoSize = false;
            _directMode.BorderSides = ToolStripStatusLabelBorderSides.Right;
            _directMode.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _directMode.ImageScaling = ToolStripItemImageScaling.None;
            _directMode.Name = "_directMode";
            _directMode.Size = new Size(32, 19);
            //
            // _communicationIconTimer
            //
            _communicationIconTimer.Interval = 1000;
            //
            // StatusArea
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_statusStrip);
            Name = "StatusArea";
            Size = new Size(606, 22);
            _statusStrip.ResumeLayout(false);
            _statusStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
