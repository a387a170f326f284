/*
 * Shows a device diagnosis page with a tree of status nodes from the view model, a device front
 * image with status LEDs and a DIN-rail failure lamp. Activate subscribes to DtmAccess.UpdateUi,
 * requests the process-data table once and starts a timer. On each tick the timer requests the
 * real-time table, unless such a request is still unanswered. Replies come back through
 * OnDtmAccessUpdateUi, which reads the values from parameter descriptions, parses them as unsigned
 * 16-bit numbers and passes them to the view model. A reply whose details read "Fail" sets
 * PageState to InvalidValue, and Deactivate drops the subscription and stops the timer.
 */
#pragma warning disable IDE1006

using Act20cParameterUI.DtmIntegration;
using Act20cParameterUI.FdtActiveX;
using Act20cParameterUI.DtmIntegration.XmlEntities;
using Act20cParameterUI.Properties;
using ACT20CInterfacesLib;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace Act20cParameterUI.UiDiagnosis
{
    /// <summary>
    /// Implements IParameterView, so a host can show the control, switch it on and off through
    /// Activate and Deactivate, and watch PageState.
    /// </summary>
    internal class DiagnosisUi : UserControl, IParameterView
    {
        private readonly TextResources TextResources;
        private readonly DtmAccess DtmAccess;
        private readonly DiagnosisUiViewModel ViewModel;
        /// <summary>
        /// Set by Activate and cleared by Deactivate; OnDtmAccessUpdateUi ignores every update
        /// while it is false.
        /// </summary>
        private bool IsActive;
        /// <summary>
        /// True from sending a real-time read until its reply, success or failure, arrives, so this
        /// view keeps at most one such request outstanding; if no reply comes, polling stays
        /// blocked until Activate resets it.
        /// </summary>
        private bool IsReloadDataRequestPending;
        /// <summary>
        /// Backing field of PageState; it starts as the enum's default value.
        /// </summary>
        private ParameterState InternalPageState;

        private System.ComponentModel.IContainer components;
        private TreeView TVDiagnosis;
        private ImageList imageListIcons;
        private Timer UpdateTimer;
        private Panel panel1;
        private PictureBox PictureBoxDinRailFailure;
        private Label LblDinRailFailure;
        private Panel panel2;
        private StatusPictureBox StatusPictureBox;
        private Panel panel3;
        private GroupBox groupBox1;

        public DiagnosisUi(DtmAccess dtmAccess)
        {
            InitializeComponent();

            TextResources = dtmAccess.TextResources;
            DtmAccess = dtmAccess;
            ViewModel = new DiagnosisUiViewModel(TextResources);

            // Only LED indices 0, 2 and 3 get a callback; each forwards the view model's colour to
            // the same-numbered slot of StatusPictureBox.
            ViewModel.SetLEDUpdateMethod(color => StatusPictureBox.SetStatusColor(color, 0), 0);
            ViewModel.SetLEDUpdateMethod(color => StatusPictureBox.SetStatusColor(color, 2), 2);
            ViewModel.SetLEDUpdateMethod(color => StatusPictureBox.SetStatusColor(color, 3), 3);

            // The tree shows the view model's own root node, added once here; this control never
            // rebuilds the tree.
            TVDiagnosis.Nodes.Add(ViewModel.TreeRoot);
            // StateImageList lets each node pick one of the six icons in imageListIcons by its
            // state image index.
            TVDiagnosis.StateImageList = imageListIcons;
            TVDiagnosis.ExpandAll();

            // Each tick both advances the blinking LEDs and tries to send a real-time read; the
            // timer runs only between Activate and Deactivate.
            UpdateTimer.Tick += StatusPictureBox.UpdateBlinkingLEDs;
            UpdateTimer.Tick += (s, a) => ReloadDataCyclicData();

            LblDinRailFailure.Text = TextResources.TranslateText("UI_TEXT__DIAGNOSIS_LABEL_DinRailFailure");
        }

        private void OnDtmAccessUpdateUi(object sender, UpdateUiEventArgs e)
        {
            if (IsActive)
            {
                // The connection indicator is refreshed on every update while active, whatever the
                // reason; if the core lacks IDTMBaseServices or the online state is unknown, the
                // indicator keeps its last value.
                var baseServices = DtmAccess.DtmCore as Interop.dtmMANAGERSatellite_01.IDTMBaseServices;
                if (baseServices != null)
                {
                    var isOnline = DtmIntegration.Helper.IsDtmOnline(baseServices.GetDTMInfo());
                    if (isOnline.HasValue)
                        StatusPictureBox.Connected = isOnline.Value;
                }

                if (e.UpdateUiArgs.Reason == (int)ERequestType.eREAD_RT_TAB)
                {
                    // Any real-time reply ends the outstanding request, so the next tick may send another.
                    IsReloadDataRequestPending = false;
                    // Details reading "Fail" in any letter case mark the page invalid and leave
                    // the tree and the lamp as they were.
                    if (e.UpdateUiArgs.Details.ToString().Equals("Fail", StringComparison.OrdinalIgnoreCase))
                    {

                        PageState = ParameterState.InvalidValue;
                        return;
                    }
                    PageState = ParameterState.Neutral;

                    var xml = new XmlEntityDeserializer();

                    // All seven reads use the diagnosis view with the same first argument 1 and
                    // differ only in the parameter identifier.
                    var tiSynthStatusDescription = DtmAccess.DtmParameters.GetParameterDescription(
                        1, EViewId.eVIEW_ID_DIAGNOSIS, EParameterIdentifier.eParTiSynthesisStaus);
                    var moduleStatusDescription = DtmAccess.DtmParameters.GetParameterDescription(
                        1, EViewId.eVIEW_ID_DIAGNOSIS, EParameterIdentifier.eParModuleStatus);
                    var drValStatusDescription = DtmAccess.DtmParameters.GetParameterDescription(
                        1, EViewId.eVIEW_ID_DIAGNOSIS, EParameterIdentifier.eParDrValStatus);
                    var chValStatusDescription = DtmAccess.DtmParameters.GetParameterDescription(
                        1, EViewId.eVIEW_ID_DIAGNOSIS, EParameterIdentifier.eParChValStatus);
                    var ex1ValStatusDescription = DtmAccess.DtmParameters.GetParameterDescription(
                        1, EViewId.eVIEW_ID_DIAGNOSIS, EParameterIdentifier.eParEx1ValStatus);
                    var ex2ValStatusDescription = DtmAccess.DtmParameters.GetParameterDescription(
                        1, EViewId.eVIEW_ID_DIAGNOSIS, EParameterIdentifier.eParEx2ValStatus);
                    var ex3ValStatusDescription = DtmAccess.DtmParameters.GetParameterDescription(
                        1, EViewId.eVIEW_ID_DIAGNOSIS, EParameterIdentifier.eParEx3ValStatus);

                    string tiSynthStatusText = xml.ReadControlDataInfo(tiSynthStatusDescription).Value;
                    string moduleStatusText = xml.ReadControlDataInfo(moduleStatusDescription).Value;
                    string drValStatusText = xml.ReadControlDataInfo(drValStatusDescription).Value;
                    string chValStatusText = xml.ReadControlDataInfo(chValStatusDescription).Value;
                    string ex1ValStatusText = xml.ReadControlDataInfo(ex1ValStatusDescription).Value;
                    string ex2ValStatusText = xml.ReadControlDataInfo(ex2ValStatusDescription).Value;
                    string ex3ValStatusText = xml.ReadControlDataInfo(ex3ValStatusDescription).Value;

                    // Parsing as ushort means that negative, non-numeric or above-65535 text
                    // throws here, after PageState has already become Neutral.
                    ushort tiSynthStatus = ushort.Parse(tiSynthStatusText, DtmIntegration.Helper.CurrentCulture);
                    ushort moduleStatus = ushort.Parse(moduleStatusText, DtmIntegration.Helper.CurrentCulture);
                    ushort drValStatus = ushort.Parse(drValStatusText, DtmIntegration.Helper.CurrentCulture);
                    ushort chValStatus = ushort.Parse(chValStatusText, DtmIntegration.Helper.CurrentCulture);
                    ushort ex1ValStatus = ushort.Parse(ex1ValStatusText, DtmIntegration.Helper.CurrentCulture);
                    ushort ex2ValStatus = ushort.Parse(ex2ValStatusText, DtmIntegration.Helper.CurrentCulture);
                    ushort ex3ValStatus = ushort.Parse(ex3ValStatusText, DtmIntegration.Helper.CurrentCulture);

                    ViewModel.UpdateDiagnosisValues(
                        tiSynthStatus,
                        moduleStatus,
                        drValStatus,
                        chValStatus,
                        ex1ValStatus,
                        ex2ValStatus,
                        ex3ValStatus);

                    // The lamp shows red when the view model reports a DIN-rail failure and green
                    // otherwise; before the first reply it shows the image set in
                    // InitializeComponent.
                    PictureBoxDinRailFailure.Image = ViewModel.IsDinRailFailure
                        ? Resources.wi_light_red_on_16x16
                        : Resources.wi_light_green_on_16x16;

                    // The flag was already cleared when this real-time reply arrived.
                    IsReloadDataRequestPending = false;
                }
                else if (e.UpdateUiArgs.Reason == (int)ERequestType.eREAD_PT_TAB)
                {
                    // Process-data replies follow the same Fail or Neutral rule but leave
                    // IsReloadDataRequestPending alone, because that flag guards only real-time
                    // reads.
                    if (e.UpdateUiArgs.Details.ToString().Equals("Fail", StringComparison.OrdinalIgnoreCase))
                    {
                        PageState = ParameterState.InvalidValue;
                        return;
                    }
                    PageState = ParameterState.Neutral;

                    var xml = new XmlEntityDeserializer();

                    var ch1PVDescription = DtmAccess.DtmParameters.GetParameterDescription(
                        1, EViewId.eVIEW_ID_PROCESS_DATA, EParameterIdentifier.eParCh1PV);
                    var ch2PVDescription = DtmAccess.DtmParameters.GetParameterDescription(
                        1, EViewId.eVIEW_ID_PROCESS_DATA, EParameterIdentifier.eParCh2PV);
                    var digInBitFlagsDescription = DtmAccess.DtmParameters.GetParameterDescription(
                        1, EViewId.eVIEW_ID_PROCESS_DATA, EParameterIdentifier.eParDigInputBitFlags);
                    var digOutBitFlagsDescription = DtmAccess.DtmParameters.GetParameterDescription(
                        1, EViewId.eVIEW_ID_PROCESS_DATA, EParameterIdentifier.eParDigOutputBitFlags);

                    var ch1PVText = xml.ReadControlDataInfo(ch1PVDescription).Value;
                    var ch2PVText = xml.ReadControlDataInfo(ch2PVDescription).Value;
                    var digInBitFlagsText = xml.ReadControlDataInfo(digInBitFlagsDescription).Value;
                    var digOutBitFlagsText = xml.ReadControlDataInfo(digOutBitFlagsDescription).Value;

                    // Both process values and both bit-flag words are parsed as ushort with the
                    // same culture as the diagnosis values.
                    var ch1PV = ushort.Parse(ch1PVText, DtmIntegration.Helper.CurrentCulture);
                    var ch2PV = ushort.Parse(ch2PVText, DtmIntegration.Helper.CurrentCulture);
                    var digInBitFlags = ushort.Parse(digInBitFlagsText, DtmIntegration.Helper.CurrentCulture);
                    var digOutBitFlags = ushort.Parse(digOutBitFlagsText, DtmIntegration.Helper.CurrentCulture);

                    ViewModel.UpdateParameterValues(ch1PV, ch2PV, digInBitFlags, digOutBitFlags);
                }
            }
        }

        /// <summary>
        /// Event raised when PageState property changes
        /// </summary>
        public event EventHandler<EventArgs> PageStateChanged;

        public string NavigationText => TextResources.TranslateText("UI_TEXT_NAVIGATION_AREA_DIAGNOSIS");
        public UserControl Control => this;

        /// <summary>
        /// Assigning a different value raises PageStateChanged; assigning the current value again
        /// raises nothing.
        /// </summary>
        public ParameterState PageState
        {
            get => InternalPageState;

            private set
            {
                var oldState = InternalPageState;
                InternalPageState = value;
                if (oldState != InternalPageState)
                {
                    PageStateChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Does nothing; the page has no input controls to switch.
        /// </summary>
        public void EnableView(bool enable)
        {
        }


        public void Activate()
        {
            // Clearing the flag first discards a request left unanswered before the last
            // Deactivate, so polling can resume.
            IsReloadDataRequestPending = false;
            IsActive = true;

            // The requests are sent before the handler is attached, so a reply raised
            // synchronously during ReloadData would not reach this page.
            ReloadData();

            DtmAccess.UpdateUi += OnDtmAccessUpdateUi;
            UpdateTimer.Start();
        }

        public void Deactivate()
        {
            IsActive = false;
            // Replies arriving after this are not delivered; a real-time request still outstanding
            // leaves the flag set until the next Activate.
            DtmAccess.UpdateUi -= OnDtmAccessUpdateUi;
            UpdateTimer.Stop();
        }

        /// <summary>
        /// Asks once for the process-data table, then for the real-time table through the pending
        /// guard; a COMException is swallowed, and one from the first call skips the second.
        /// </summary>
        public void ReloadData()
        {
            try
            {
                DtmAccess.DtmParameters.UpdateModelRequest(ERequestType.eREAD_PT_TAB);
                ReloadDataCyclicData();
            }
            catch (COMException)
            {
            }
        }

        private void ReloadDataCyclicData()
        {
            try
            {
                // The flag is set only after the call returns, so a COMException leaves it false
                // and the next tick sends again.
                if (!IsReloadDataRequestPending)
                {
                    DtmAccess.DtmParameters.UpdateModelRequest(ERequestType.eREAD_RT_TAB);
                    IsReloadDataRequestPending = true;
                }
            }
            catch (COMException)
            {
            }
        }

        public void ApplyChanges()
        {
        }

        /// <summary>
        /// The designer container owns imageListIcons and UpdateTimer, so disposing it releases
        /// both.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a group box holds the tree on the left and a panel on the right, with
        /// the LED device image on top and the DIN-rail lamp and label filling the space below.
        /// UpdateTimer ticks every 333 ms, about three times per second.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(DiagnosisUi));
            TVDiagnosis = new TreeView();
            imageListIcons = new ImageList(components);
            UpdateTimer = new Timer(components);
            panel1 = new Panel();
            panel3 = new Panel();
            PictureBoxDinRailFailure = new PictureBox();
            LblDinRailFailure = new Label();
            panel2 = new Panel();
            StatusPictureBox = new StatusPictureBox();
            groupBox1 = new GroupBox();
            panel1.SuspendLayout();
            panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)PictureBoxDinRailFailure).BeginInit();
            panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)StatusPictureBox).BeginInit();
            groupBox1.SuspendLayout();
            SuspendLayout();

            // TVDiagnosis
            TVDiagnosis.Location = new Point(13, 26);
            TVDiagnosis.Name = "TVDiagnosis";
            TVDiagnosis.ShowNodeToolTips = true;
            TVDiagnosis.Size = new Size(334, 569);
            TVDiagnosis.TabIndex = 0;

            // imageListIcons
            imageListIcons.ImageStream = (ImageListStreamer)resources.GetObject("imageListIcons.ImageStream");
            imageListIcons.TransparentColor = Color.Transparent;
            imageListIcons.Images.SetKeyName(0, "DeviceDiagnosisPassiv.bmp");
            imageListIcons.Images.SetKeyName(1, "ok.ico");
            imageListIcons.Images.SetKeyName(2, "DeviceMaintenanceRequired.bmp");
            imageListIcons.Images.SetKeyName(3, "DeviceOutOfSpecification.bmp");
            imageListIcons.Images.SetKeyName(4, "DeviceCheckFunction.bmp");
            imageListIcons.Images.SetKeyName(5, "DeviceFailure.bmp");

            // UpdateTimer
            UpdateTimer.Interval = 333;

            // panel1
            panel1.Controls.Add(panel3);
            panel1.Controls.Add(panel2);
            panel1.Location = new Point(353, 26);
            panel1.Name = "panel1";
            panel1.Size = new Size(140, 569);
            panel1.TabIndex = 2;

            // panel3
            panel3.Controls.Add(PictureBoxDinRailFailure);
            panel3.Controls.Add(LblDinRailFailure);
            panel3.Dock = DockStyle.Fill;
            panel3.Location = new Point(0, 507);
            panel3.Name = "panel3";
            panel3.Padding = new System.Windows.Forms.Padding(4);
            panel3.Size = new Size(140, 62);
            panel3.TabIndex = 6;

            // PictureBoxDinRailFailure
            PictureBoxDinRailFailure.Dock = DockStyle.Left;
            PictureBoxDinRailFailure.Image = Resources.wi_light_on_16x16;
            PictureBoxDinRailFailure.Location = new Point(14, 4);
            PictureBoxDinRailFailure.MaximumSize = new Size(20, 20);
            PictureBoxDinRailFailure.MinimumSize = new Size(20, 20);
            PictureBoxDinRailFailure.Name = "PictureBoxDinRailFailure";
            PictureBoxDinRailFailure.Size = new Size(20, 20);
            PictureBoxDinRailFailure.SizeMode = PictureBoxSizeMode.CenterImage;
            PictureBoxDinRailFailure.TabIndex = 4;
            PictureBoxDinRailFailure.TabStop = false;

            // LblDinRailFailure
            LblDinRailFailure.AutoSize = true;
            LblDinRailFailure.Dock = DockStyle.Left;
            LblDinRailFailure.Location = new Point(4, 4);
            LblDinRailFailure.Name = "LblDinRailFailure";
            LblDinRailFailure.Padding = new System.Windows.Forms.Padding(0, 3, 10, 0);
            LblDinRailFailure.Size = new Size(10, 16);
            LblDinRailFailure.TabIndex = 3;

            // panel2
            panel2.Controls.Add(StatusPictureBox);
            panel2.Dock = DockStyle.Top;
            panel2.Location = new Point(0, 0);
            panel2.Name = "panel2";
            panel2.Padding = new System.Windows.Forms.Padding(14, 0, 0, 0);
            panel2.Size = new Size(140, 507);
            panel2.TabIndex = 5;

            // StatusPictureBox
            StatusPictureBox.Connected = false;
            StatusPictureBox.Dock = DockStyle.Top;
            StatusPictureBox.Image = Resources.device_front;
            StatusPictureBox.Location = new Point(14, 0);
            StatusPictureBox.MaximumSize = new Size(113, 500);
            StatusPictureBox.MinimumSize = new Size(113, 500);
            StatusPictureBox.Name = "StatusPictureBox";
            StatusPictureBox.Size = new Size(113, 500);
            StatusPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            StatusPictureBox.TabIndex = 3;
            StatusPictureBox.TabStop = false;

            // groupBox1
            groupBox1.Controls.Add(panel1);
            groupBox1.Controls.Add(TVDiagnosis);
            groupBox1.Location = new Point(15, 9);
            groupBox1.Name = "groupBox1";
            groupBox1.Padding = new System.Windows.Forms.Padding(10);
            groupBox1.Size = new Size(506, 608);
            groupBox1.TabIndex = 3;
            groupBox1.TabStop = false;

            // DiagnosisUi
            AutoScaleDimensions = new SizeF(96f, 96f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            AutoScroll = true;
            AutoSize = true;
            AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            Controls.Add(groupBox1);
            Name = "DiagnosisUi";
            Padding = new System.Windows.Forms.Padding(15);
            Size = new Size(539, 635);
            panel1.ResumeLayout(false);
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)PictureBoxDinRailFailure).EndInit();
            panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)StatusPictureBox).EndInit();
            groupBox1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
#pragma warning restore IDE1006
