/*
 * Shows and edits the four NE 107 category words of one data set, offline or online, as a table.
 * The constructor builds a header row and one MultiRadioControl per view model row in the top-down
 * Table panel, then subscribes to the DTM's UpdateUi event. The first Activate calls ReloadData.
 * On an online page with the DTM online, ReloadData asks the DTM to read the device and waits for
 * the matching UpdateUi answer; otherwise ReadAndUpdate reads the words at once. ApplyChanges
 * writes the words back. After each read or write the page state is recomputed from the rows, and
 * PageStateChanged is raised if it moved.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ACT20CInterfacesLib;
using Act20cParameterUI.Controls.TableControl;
using Act20cParameterUI.DtmIntegration;
using Act20cParameterUI.DtmIntegration.XmlEntities;
using Act20cParameterUI.FdtActiveX;
using Interop.dtmMANAGERSatellite_01;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;

namespace Act20cParameterUI.UiParameter
{
    /// <summary>
    /// The parameter page (offline or online data set): the NE 107 table that maps each device
    /// condition to a status category. Its four category words are read from the DTM, shown as one
    /// MultiRadioControl row per condition and written back on ApplyChanges.
    /// </summary>
    internal class ParameterUi : UserControl, IParameterView
    {
        private readonly TextResources TextResources;
        private readonly DtmAccess DtmAccess;
        private readonly bool IsOnlinePage;
        private readonly ParameterUiViewModel ViewModel;
        /// <summary>
        /// Backing field of PageState; it is set only through the property, so every change raises
        /// PageStateChanged.
        /// </summary>
        private ParameterState InternalPageState = ParameterState.Neutral;
        /// <summary>
        /// True from the moment an online read request is sent until its
        /// ERequestTypeDiagnosisConfiguration answer arrives; only while it is true does
        /// DtmAccessUpdateUi consume such an answer.
        /// </summary>
        private bool PendingUpdateModelRequest;
        /// <summary>
        /// Set by the first Activate and cleared on a DTM status change, so data is read once after
        /// construction and again after the online state changes.
        /// </summary>
        private bool DataAlreadyLoaded;

        public ParameterUi(DtmAccess dtmAccess, bool online)
        {
            DtmAccess = dtmAccess;
            TextResources = dtmAccess.TextResources;
            IsOnlinePage = online;
            ViewModel = new ParameterUiViewModel(TextResources);
            // Row changes made through the view model recompute the page state here.
            ViewModel.UpdateStateEvent += (sender, args) => UpdatePageState();

            InitializeComponent();

            // The header is added before the rows, and the top-down panel shows its controls in
            // the order they are added.
            var header = new TableHeaderControl();
            header.AttachViewModelElement(new TableHeaderControlViewModel
            {
                LabelLeft = TextResources.TranslateText("UI_TEXT_PARAMETER_TABLE_CONDITION"),
                LabelRight = TextResources.TranslateText("UI_TEXT_PARAMETER_TABLE_STATUS")
            });
            Table.Controls.Add(header);

            // Rows appear in the order ViewModelMap enumerates them.
            foreach (MultiRadioControlViewModel row in ViewModel.ViewModelMap.Values)
            {
                var control = new MultiRadioControl();
                control.AttachViewModelElement(row);
                Table.Controls.Add(control);
            }

            // Removed again in Dispose; otherwise the DTM access object would keep calling into a
            // disposed page.
            DtmAccess.UpdateUi += DtmAccessUpdateUi;
        }

        public event EventHandler<EventArgs> PageStateChanged;

        public string NavigationText
        {
            get
            {
                return TextResources.TranslateText(IsOnlinePage ? "UI_TEXT_NAVIGATION_AREA_PARAMETER_ONLINE" : "UI_TEXT_NAVIGATION_AREA_PARAMETER_OFFLINE");
            }
        }

        public UserControl Control
        {
            get { return this; }
        }

        public ParameterState PageState
        {
            get { return InternalPageState; }
            // PageStateChanged fires only when the value differs, so recomputing an unchanged
            // state raises nothing.
            private set
            {
                ParameterState oldValue = InternalPageState;
                InternalPageState = value;
                if (oldValue != value && PageStateChanged != null)
                {
                    PageStateChanged(this, EventArgs.Empty);
                }
            }
        }

        public void EnableView(bool enable)
        {
            Table.Enabled = enable;
        }

        public void Activate()
        {
            // Later activations skip the read until DtmAccessUpdateUi clears the flag.
            if (!DataAlreadyLoaded)
            {
                DataAlreadyLoaded = true;
                ReloadData();
            }
        }

        public void Deactivate()
        {
        }

        /// <summary>
        /// Online the DTM first reads the category words from the device and answers with
        /// ERequestTypeDiagnosisConfiguration; offline the data set is read at once.
        /// </summary>
        public void ReloadData()
        {
            if (DtmAccess.DtmParameters == null)
            {
                return;
            }

            var baseServices = DtmAccess.DtmCore as IDTMBaseServices;
            // Null when the DTM core lacks IDTMBaseServices. That case, like an offline DTM, falls
            // through to the direct read, so an online page with the DTM offline reads at once
            // with OnlineFlag 1.
            bool? isDtmOnline = baseServices == null ? null : Helper.IsDtmOnline(baseServices.GetDTMInfo());
            if (IsOnlinePage && isDtmOnline.HasValue && isDtmOnline.Value)
            {
                try
                {
                    // The flag is set before the request so that an answer raised while the call
                    // is still running is already recognized.
                    PendingUpdateModelRequest = true;
                    DtmAccess.DtmParameters.UpdateModelRequest(ERequestType.ERequestTypeDiagnosisConfiguration);
                }
                catch (COMException)
                {
                    // No answer will come after a failed request, so the flag is cleared and the
                    // rows are marked unavailable.
                    PendingUpdateModelRequest = false;
                    ViewModel.UpdateAvailability(false);
                }
            }
            else
            {
                ReadAndUpdate();
            }
        }

        /// <summary>Writes the four category words the rows now give to the DTM's data set.</summary>
        public void ApplyChanges()
        {
            if (DtmAccess.DtmParameters == null)
            {
                return;
            }

            ViewModel.ApplyChanges();
            WriteWord(EParameterIdentifier.eParNe107Failure, ViewModel.Failure);
            WriteWord(EParameterIdentifier.eParNe107CheckFunction, ViewModel.CheckFunction);
            WriteWord(EParameterIdentifier.eParNe107MaintenanceRequired, ViewModel.MaintenanceRequired);
            WriteWord(EParameterIdentifier.eParNe107OutOfSpecification, ViewModel.OutOfSpecification);
            // Only the offline data set is published to the frame after writing; the online page
            // only sets the values.
            if (!IsOnlinePage)
            {
                DtmAccess.DtmParameters.PublishChangesOfOfflineModelToFrame();
            }

            UpdatePageState();
        }

        /// <summary>
        /// Selects the data set for every get and set call of this page: 1 for online, 0 for
        /// offline.
        /// </summary>
        private uint OnlineFlag
        {
            get { return IsOnlinePage ? 1u : 0u; }
        }

        private void DtmAccessUpdateUi(object sender, UpdateUiEventArgs args)
        {
            // Only the answer to this page's own pending request is taken; the same reason
            // arriving with no request pending is ignored.
            if (PendingUpdateModelRequest && args.UpdateUiArgs.Reason == (int)ERequestType.ERequestTypeDiagnosisConfiguration)
            {
                PendingUpdateModelRequest = false;
                // Details is compared as an invariant string, ignoring case, so "success" and
                // "SUCCESS" both count; a null Details becomes an empty string and counts as
                // failure.
                bool success = string.Equals(Convert.ToString(args.UpdateUiArgs.Details, CultureInfo.InvariantCulture), "Success", StringComparison.OrdinalIgnoreCase);
                if (success)
                {
                    ReadAndUpdate();
                }
                else
                {
                    ViewModel.UpdateAvailability(false);
                    UpdatePageState();
                }
            }

            // A change of the online state marks the data as stale; it is read on the next Activate.
            if (args.UpdateUiArgs.Reason == Constants.UpdateReason.DtmStatusChanged)
            {
                DataAlreadyLoaded = false;
            }
        }

        private void ReadAndUpdate()
        {
            ushort failure, checkFunction, maintenanceRequired, outOfSpecification;
            // The non-short-circuit & runs all four reads even after one fails, so every out value
            // is assigned, and available is true only if all four succeed. Example: if the check
            // function read fails, checkFunction stays 0, the other three are still read and
            // available is false.
            bool available = ReadWord(EParameterIdentifier.eParNe107Failure, out failure)
                & ReadWord(EParameterIdentifier.eParNe107CheckFunction, out checkFunction)
                & ReadWord(EParameterIdentifier.eParNe107MaintenanceRequired, out maintenanceRequired)
                & ReadWord(EParameterIdentifier.eParNe107OutOfSpecification, out outOfSpecification);

            // Marks the update as coming from the DTM; the finally block clears the flag even if
            // Update throws.
            ViewModel.IsUpdateFromDtm = true;
            try
            {
                ViewModel.Update(failure, checkFunction, maintenanceRequired, outOfSpecification);
                ViewModel.UpdateAvailability(available);
            }
            finally
            {
                ViewModel.IsUpdateFromDtm = false;
            }

            UpdatePageState();
        }

        private bool ReadWord(EParameterIdentifier parameterId, out ushort value)
        {
            // Every failure path returns false with value 0.
            value = 0;
            try
            {
                string description = DtmAccess.DtmParameters.GetParameterDescription(OnlineFlag, EViewId.eViewIdParameterView, parameterId);
                ControlDataInfo controlData = new XmlEntityDeserializer().ReadControlDataInfo(description);
                // NumberStyles.Integer allows surrounding whitespace and a leading sign. Text
                // outside 0 to 65535, such as "70000" or "-1", fails and leaves value at 0.
                return ushort.TryParse(controlData.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            }
            catch (COMException)
            {
                // A COM error from the DTM counts as an unreadable word instead of aborting the
                // whole read.
                return false;
            }
            catch (InvalidOperationException)
            {
                // An InvalidOperationException from the description call or its deserialization is
                // treated the same way.
                return false;
            }
        }

        private void WriteWord(EParameterIdentifier parameterId, ushort value)
        {
            // Written as an invariant decimal string, so 3 becomes "3". DTM errors are not caught
            // here and reach the caller of ApplyChanges.
            DtmAccess.DtmParameters.SetParameterEngineeringValue(OnlineFlag, EViewId.eViewIdParameterView, parameterId, value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>The page state is the highest state of its rows (changed, not available, ...).</summary>
        private void UpdatePageState()
        {
            // Starts at Neutral and keeps the greatest row state by enum value; with no rows the
            // page stays Neutral.
            ParameterState state = ParameterState.Neutral;
            foreach (MultiRadioControlViewModel row in ViewModel.ViewModelMap.Values)
            {
                if (row.State > state)
                {
                    state = row.State;
                }
            }

            PageState = state;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DtmAccess.UpdateUi -= DtmAccessUpdateUi;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The table fills the page, stacks its controls top to bottom without wrapping, and
        /// scrolls when they overflow.
        /// </summary>
        private void InitializeComponent()
        {
            this.Table = new FlowLayoutPanel();
            this.SuspendLayout();
            this.Table.AutoScroll = true;
            this.Table.Dock = DockStyle.Fill;
            this.Table.FlowDirection = FlowDirection.TopDown;
            this.Table.WrapContents = false;
            this.Table.Name = "Table";
            this.Table.Padding = new Padding(15);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.Table);
            this.Name = "ParameterUi";
            this.Size = new System.Drawing.Size(601, 495);
            this.ResumeLayout(false);
        }

        private FlowLayoutPanel Table;
    }
}
