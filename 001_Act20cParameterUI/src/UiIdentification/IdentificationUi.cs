/*
 * Shows device identification values and a free-text note, and tracks whether the user has unsaved
 * edits in either the comment parameter or the note. Activate, ReloadData, ApplyChanges and some
 * DtmAccess.UpdateUi events all go through LoadData, which, when the DTM reports online, only asks
 * the parameter model for a read. The page is filled later in UpdateOnlinePage, once the UpdateUi
 * event that follows the read reports success. The flags RequiresReadInCurrentActiveSession and
 * IsFdtUploadFromDevice carry state between those calls. The comment edit and the note edit both
 * feed UpdatePageState, which raises PageStateChanged through the PageState setter.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Forms;
using ACT20CInterfacesLib;
using Act20cParameterUI.DtmIntegration;
using Act20cParameterUI.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using Act20cParameterUI.FdtActiveX;

namespace Act20cParameterUI.UiIdentification
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    internal partial class IdentificationUi : UserControl, IParameterView, IApplicationView
    {
        #region Attributes

        private readonly DtmAccess DtmAccess;
        private readonly TextResources TextResources;

        private TextControlViewModel CtcProductNameModel;
        private TextControlViewModel CtcSerialNumberModel;
        private TextControlViewModel CtcSoftwareVersionModel;
        private TextControlViewModel CtcOrderNumberModel;
        private TextControlViewModel CtcFunctionModel;
        private TextControlViewModel CtcCommentModel;
        private TextControlViewModel CtcParameterChangedByModel;
        private TextControlViewModel CtcDateOfLastParameterChangeModel;

        /// <summary>
        /// Online flag passed to SetParameterEngineeringValue when the comment is written: LoadData
        /// sets it to 1 when the DTM reports online and to 0 when offline.
        /// </summary>
        private uint IsOnlineInt;
        private bool IsActive;
        /// <summary>
        /// Comment value last read from the device; OnCommentChanged compares the edited value
        /// against it to decide whether the comment counts as modified.
        /// </summary>
        private string CommentReferenceValue = string.Empty;
        /// <summary>
        /// Note text last loaded from or saved to the DTM core item; the note's state icon and the
        /// page state compare the text box against it.
        /// </summary>
        private string NotesfromDtm = string.Empty;
        private ParameterState InternalPageState;

        /// <summary>
        /// While true, LoadData issues a read request when online; it is cleared only after a
        /// successful read-completion event.
        /// </summary>
        private bool RequiresReadInCurrentActiveSession = true;
        /// <summary>
        /// Set when a fresh read from the device is wanted. It lets the read-completion event be
        /// handled even while the page is inactive, and makes UpdateOnlinePage overwrite a pending
        /// comment edit.
        /// </summary>
        private bool IsFdtUploadFromDevice;

        #endregion

        #region Constructor

        public IdentificationUi(DtmAccess dtmAccess)
        {
            DtmAccess = dtmAccess;
            // The handler is removed again in Dispose, so the control does not keep receiving DTM
            // updates after disposal.
            DtmAccess.UpdateUi += OnDtmAccessUpdateUi;
            IsOnlineInt = 0;

            TextResources = dtmAccess.TextResources;

            // InitializeComponent must run before InitializeControls, because the controls that
            // receive view models and the note's TextChanged handler are created here.
            InitializeComponent();

            this.gbNote.Text = dtmAccess.TextResources.TranslateText("identificationNotes");

            // Setting the note text inside InitializeControls fires OnTextNoteChanged before
            // CtcCommentModel exists; UpdatePageState returns early for exactly that case.
            InitializeControls();
            SetControlsTooltip();
            PageState = ParameterState.Neutral;
            this.stateIconNote.State = ParameterState.Neutral;
        }

        /// <summary>
        /// Each parameter control must get this view before the tooltips are assigned to the view
        /// models. The note group box gets its tooltip directly through the shared ToolTip
        /// component.
        /// </summary>
        private void SetControlsTooltip()
        {           
            ((FdtParameterControl)this.fdtProductName).SetApplicationView(this);
            ((FdtParameterControl)this.fdtSerialNumber).SetApplicationView(this);
            ((FdtParameterControl)this.fdtSoftwareVersion).SetApplicationView(this);
            ((FdtParameterControl)this.fdtOrderNumber).SetApplicationView(this);
            ((FdtParameterControl)this.fdtFunction).SetApplicationView(this);
            ((FdtParameterControl)this.fdtComment).SetApplicationView(this);
            ((FdtParameterControl)this.fdtParameterChangedBy).SetApplicationView(this);
            ((FdtParameterControl)this.fdtDateOfLastParameterChange).SetApplicationView(this);

            CtcProductNameModel.Tooltip = TextResources.TranslateText("TOOLTIP_IDENTIFICATION_UI_PRODUCT_NAME");
            CtcSerialNumberModel.Tooltip = TextResources.TranslateText("TOOLTIP_IDENTIFICATION_UI_SN");
            CtcSoftwareVersionModel.Tooltip = TextResources.TranslateText("TOOLTIP_IDENTIFICATION_UI_VERSION");
            CtcOrderNumberModel.Tooltip = TextResources.TranslateText("TOOLTIP_IDENTIFICATION_UI_ORDER_NUMBER");
            CtcFunctionModel.Tooltip = TextResources.TranslateText("TOOLTIP_IDENTIFICATION_UI_FUNCTION");
            CtcCommentModel.Tooltip = TextResources.TranslateText("TOOLTIP_IDENTIFICATION_UI_COMMENT");
            CtcParameterChangedByModel.Tooltip = TextResources.TranslateText("TOOLTIP_IDENTIFICATION_UI_PARAM_CHANGED_BY");
            CtcDateOfLastParameterChangeModel.Tooltip = TextResources.TranslateText("TOOLTIP_IDENTIFICATION_UI_DATE_OF_CHANGED");

            SetTooltip(gbNote, TextResources.TranslateText("TOOLTIP_IDENTIFICATION_UI_NOTES"));
        }

        private void InitializeControls()
        {
            // The note is persisted as a named item in the DTM core, not as a device parameter, so
            // it is available online and offline.
            NotesfromDtm = (string)DtmAccess.DtmCore.GetItem("IdentificationUiNotes");
            fdtTextNote.Text = NotesfromDtm;

            // All models start unavailable; UpdateOnlinePage makes them available after a
            // successful read, and LoadData disables them again when offline.
            CtcProductNameModel = new TextControlViewModel
            {
                ReadOnly = true,
                Label = TextResources.TranslateText("identificationProductName"),
                Available = false
            };
            fdtProductName.AttachViewModelElement(CtcProductNameModel);

            this.CtcSerialNumberModel = new TextControlViewModel
            {
                ReadOnly = true,
                Label = TextResources.TranslateText("identificationSerialNumber"),
                Available = false
            };
            fdtSerialNumber.AttachViewModelElement(CtcSerialNumberModel);

            this.CtcSoftwareVersionModel = new TextControlViewModel
            {
                ReadOnly = true,
                Label = TextResources.TranslateText("identificationSoftwareVersion"),
                Available = false
            };
            fdtSoftwareVersion.AttachViewModelElement(CtcSoftwareVersionModel);

            // The order number is a fixed text built from a translated device type and a constant;
            // it is never read from the device, which is why it stays available offline.
            this.CtcOrderNumberModel = new TextControlViewModel
            {
                ReadOnly = true,
                Label = TextResources.TranslateText("identificationOrderNumber"),
                Value = TextResources.TranslateText("ScrewDeviceType") + " 1334490000",
                Available = false
            };
            fdtOrderNumber.AttachViewModelElement(CtcOrderNumberModel);

            this.CtcFunctionModel = new TextControlViewModel
            {
                ReadOnly = true,
                Label = TextResources.TranslateText("identificationFunction"),
                Available = false
            };
            this.CtcFunctionModel.Value = TextResources.TranslateText("UNKNOWN_TAG_VALUE");
            fdtFunction.AttachViewModelElement(CtcFunctionModel);

            // The comment is the only editable model. Its Tag is what OnCommentChanged checks to
            // recognise it.
            this.CtcCommentModel = new TextControlViewModel
            {
                Label = TextResources.TranslateText("identificationComment"),
                Tag = EParameterIdentifier.EId_PID_COMMENT.ToString(),
                Value = string.Empty,
                Available = false
            };
            fdtComment.AttachViewModelElement(CtcCommentModel);
            // The handler is attached after the initial empty Value is set, so creating the model
            // does not mark the comment as modified.
            this.CtcCommentModel.PropertyChanged += OnCommentChanged;
            fdtComment.MaxLength = 8;
            this.CtcParameterChangedByModel = new TextControlViewModel
            {
                ReadOnly = true,
                Label = TextResources.TranslateText("identificationParameterChangedBy"),
                Available = false
            };
            fdtParameterChangedBy.AttachViewModelElement(CtcParameterChangedByModel);
            this.CtcParameterChangedByModel.Value = TextResources.TranslateText("UNKNOWN_VALUE");

            this.CtcDateOfLastParameterChangeModel = new TextControlViewModel
            {
                ReadOnly = true,
                Label = TextResources.TranslateText("identificationDateOfLastChange"),
                Available = false
            };
            this.CtcDateOfLastParameterChangeModel.Value = TextResources.TranslateText("UNKNOWN_VALUE");
            fdtDateOfLastParameterChange.AttachViewModelElement(CtcDateOfLastParameterChangeModel);

            this.gbIMParameters.Text = TextResources.TranslateText("UI_GROUP_BOX_IDENTIFICATION_IDENTIFICATION_PARAMETER");
        }

        #endregion

        #region Properties

        public event EventHandler<EventArgs> PageStateChanged;

        public string NavigationText
        {
            get { return TextResources.TranslateText("UI_TEXT_NAVIGATION_AREA_IDENTIFICATION"); }
        }

        public UserControl Control
        {
            get { return this; }
        }


        /// <summary>
        /// The event fires only when the state actually changes; setting the same state twice
        /// raises nothing. The handler is copied to a local before the null check.
        /// </summary>
        public ParameterState PageState
        {
            get { return InternalPageState; }
            private set
            {
                var pageStateOld = InternalPageState;
                InternalPageState = value;
                var handler = PageStateChanged;
                if (pageStateOld != value && handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        #endregion

        #region Event Callbacks

        /// <summary>
        /// Only the comment and the note can be toggled; the other fields are read-only, so they
        /// are not affected.
        /// </summary>
        public void EnableView(bool enable)
        {
            this.fdtComment.Enabled = enable;
            this.fdtTextNote.Enabled = enable;
        }

        /// <summary>
        /// Resets the upload flag and forces a new read on every activation, so values shown from
        /// an earlier session are refreshed.
        /// </summary>
        public void Activate()
        {
            IsActive = true;
            RequiresReadInCurrentActiveSession = true;
            PageState = ParameterState.Neutral;
            IsFdtUploadFromDevice = false;
            LoadData();
        }

        public void Deactivate()
        {
            IsActive = false;
            RequiresReadInCurrentActiveSession = true;
        }

        /// <summary>
        /// Unlike Activate, this sets IsFdtUploadFromDevice. A pending comment edit is therefore
        /// replaced by the device value once the read completes.
        /// </summary>
        public void ReloadData()
        {
            RequiresReadInCurrentActiveSession = true;
            IsFdtUploadFromDevice = true;
            LoadData();
        }

        /// <summary>
        /// The note is always saved, whether or not it changed. The comment is written to the
        /// device only when its model is marked modified.
        /// </summary>
        public void ApplyChanges()
        {
            NotesfromDtm = this.fdtTextNote.Text;
            DtmAccess.DtmCore.SetItem("IdentificationUiNotes", NotesfromDtm);
            this.stateIconNote.State = ParameterState.Neutral;

            if (CtcCommentModel.Modified)
            {
                try
                {
                    string commentValue = CtcCommentModel.Value;
                    // The value is passed by ref as the engineering value for the identification
                    // view. PublishChangesOfOfflineModelToFrame then pushes the change out of the
                    // offline model.
                    DtmAccess.DtmParameters.SetParameterEngineeringValue(IsOnlineInt, EViewId.EId_VIEW_10006_IDENTIFICATION,
                        EParameterIdentifier.EId_PID_COMMENT, ref commentValue);

                    DtmAccess.DtmParameters.PublishChangesOfOfflineModelToFrame();
                }
                catch (System.Runtime.InteropServices.COMException)
                {}

                // Even when the write throws a COMException, the edit flag is cleared and a forced
                // reload follows. The field then shows whatever the device returns.
                CtcCommentModel.Modified = false;
                RequiresReadInCurrentActiveSession = true;
                IsFdtUploadFromDevice = true;
                LoadData();
            }


            PageState = ParameterState.Neutral;

        }
        #endregion

        #region Public Methods

        public int GetLabelWidth(int defaultWidth)
        {
            return defaultWidth;
        }

        public void SetTooltip(Control control, string caption)
        {
            toolTipController.SetToolTip(control, caption);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Three independent checks run in order, so one event can trigger more than one of them.
        /// </summary>
        private void OnDtmAccessUpdateUi(object sender, UpdateUiEventArgs e)
        {
            bool imDataChanged = e.UpdateUiArgs.Reason == 20000;

            if (IsActive || IsFdtUploadFromDevice)
            {
                
                // Read completion: Details is compared through ToString ignoring case. The branch
                // is taken only while the page is active or a device upload is pending.
                if (e.UpdateUiArgs.Reason == 0x1386 && (e.UpdateUiArgs.Details.ToString()).Equals("SUCCESS", StringComparison.OrdinalIgnoreCase))
                  
                {
                    RequiresReadInCurrentActiveSession = false;
                    UpdateOnlinePage();
                    IsFdtUploadFromDevice = false;
                }
            }
            // A status change or reason 20000 while active goes through LoadData again; when
            // online, that only issues a read if one is still required.
            if (IsActive && (e.UpdateUiArgs.Reason == Constants.UpdateReason.DtmStatusChanged || imDataChanged))
            {
                LoadData();
            }

            // This branch runs even when the page is inactive. Details must be a string equal to
            // "Success" with exact case, unlike the check above.
            if (e.UpdateUiArgs.Reason == 8000 || e.UpdateUiArgs.Reason == 8002)
            {
                if (e.UpdateUiArgs.Details as string == "Success")
                {
                    RequiresReadInCurrentActiveSession = true;
                    IsFdtUploadFromDevice = true;
                    LoadData();
                }
            }
        }

        /// <summary>
        /// Modified is recomputed from the reference value on every Value change, so typing the
        /// original text back clears the modified state. Example: reference "ABC", typing "ABD"
        /// marks it modified, and typing "ABC" again clears it.
        /// </summary>
        private void OnCommentChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                var parameter = sender as TextControlViewModel;
                if (parameter != null)
                {
                    if (parameter.Tag == EParameterIdentifier.EId_PID_COMMENT.ToString())
                    {
                        parameter.Modified = parameter.Value != CommentReferenceValue;
                        UpdatePageState();
                    }
                }
            }

        }

        /// <summary>
        /// The icon and page state depend only on whether the text equals the last loaded or saved
        /// note, not on whether it was ever edited.
        /// </summary>
        private void OnTextNoteChanged(object sender, EventArgs e)
        { 
            TextBox textBox = sender as TextBox;

            if (textBox != null)
            {
                this.stateIconNote.State = (textBox.Text.Equals(NotesfromDtm) == true) ? ParameterState.Neutral : ParameterState.ValueIsChangedByUser;
                UpdatePageState();
            }
        }

        /// <summary>
        /// Fills every model from the parameter descriptions by deserialising each description's
        /// XML into a ControlDataInfo and taking its Value.
        /// </summary>
        private void UpdateOnlinePage()
        {
            string result = DtmAccess.DtmParameters.GetParameterDescription(1, EViewId.EId_VIEW_10006_IDENTIFICATION, EParameterIdentifier.EId_PID_42_PRODUCT_NAME);
            XmlEntityDeserializer xmlEntityDeserializer = new XmlEntityDeserializer();
            ControlDataInfo cdInfo = xmlEntityDeserializer.ReadControlDataInfo(result);

            CtcProductNameModel.Value = cdInfo.Value;
            CtcProductNameModel.Available = true;

            result = DtmAccess.DtmParameters.GetParameterDescription(1, EViewId.EId_VIEW_10006_IDENTIFICATION, EParameterIdentifier.EId_PID_43_DEVICE_SERIAL_NUMBER);
            cdInfo = xmlEntityDeserializer.ReadControlDataInfo(result);

            CtcSerialNumberModel.Value = cdInfo.Value;
            CtcSerialNumberModel.Available = true;

            // The version string joins three parameters with dots, starting with the hardware
            // revision. Example: "2", "1" and "3" give "2.1.3".
            result = DtmAccess.DtmParameters.GetParameterDescription(1, EViewId.EId_VIEW_10006_IDENTIFICATION, EParameterIdentifier.EId_PID_44_HARDWARE_REVISION);
            cdInfo = xmlEntityDeserializer.ReadControlDataInfo(result);

            string value = cdInfo.Value;

            result = DtmAccess.DtmParameters.GetParameterDescription(1, EViewId.EId_VIEW_10006_IDENTIFICATION, EParameterIdentifier.EId_PID_45_SOFTWARE_REVISION_MAIN);
            cdInfo = xmlEntityDeserializer.ReadControlDataInfo(result);

            value = value + "." + cdInfo.Value;

            result = DtmAccess.DtmParameters.GetParameterDescription(1, EViewId.EId_VIEW_10006_IDENTIFICATION, EParameterIdentifier.EId_PID_46_SOFTWARE_REVISION_SUB);
            cdInfo = xmlEntityDeserializer.ReadControlDataInfo(result);

            value = value + "." + cdInfo.Value;

            CtcSoftwareVersionModel.Value = value;
            CtcSoftwareVersionModel.Available = true;

            CtcOrderNumberModel.Available = true;

            result = DtmAccess.DtmParameters.GetParameterDescription(1, EViewId.EId_VIEW_10006_IDENTIFICATION, EParameterIdentifier.EId_PID_FUNCTION);
            cdInfo = xmlEntityDeserializer.ReadControlDataInfo(result);

            CtcFunctionModel.Value = cdInfo.Value;
            CtcFunctionModel.Available = true;

            // A user's unsaved comment survives a normal refresh. It is replaced only when it is
            // unmodified or when a device upload was requested.
            if(CtcCommentModel.Modified == false || IsFdtUploadFromDevice == true)
            {
                result = DtmAccess.DtmParameters.GetParameterDescription(1, EViewId.EId_VIEW_10006_IDENTIFICATION, EParameterIdentifier.EId_PID_COMMENT);
                cdInfo = xmlEntityDeserializer.ReadControlDataInfo(result);

                // The reference is updated before Value is set. If the model then raises a Value
                // change, OnCommentChanged compares against the new reference and finds no
                // modification.
                CommentReferenceValue = cdInfo.Value;
                CtcCommentModel.Value = cdInfo.Value;
            }

            // The comment becomes editable only here, after a successful online read; LoadData
            // makes it read-only again when offline.
            CtcCommentModel.ReadOnly = false;
            CtcCommentModel.Available = true;

            result = DtmAccess.DtmParameters.GetParameterDescription(1, EViewId.EId_VIEW_10006_IDENTIFICATION, EParameterIdentifier.EId_PID_LAST_CHANGED_BY);
            cdInfo = xmlEntityDeserializer.ReadControlDataInfo(result);

            CtcParameterChangedByModel.Value = cdInfo.Value;
            CtcParameterChangedByModel.Available = true;

            result = DtmAccess.DtmParameters.GetParameterDescription(1, EViewId.EId_VIEW_10006_IDENTIFICATION, EParameterIdentifier.EId_PID_LAST_CHANGE_DATE);
            cdInfo = xmlEntityDeserializer.ReadControlDataInfo(result);

            // The value is a day count, possibly fractional, parsed with the invariant culture so
            // a dot decimal separator works on any machine. Example: "1.5" gives the fixed base
            // moment in the code plus 36 hours.
            double lastChange = double.Parse(cdInfo.Value, CultureInfo.InvariantCulture);
            var myDate = new DateTime(1984, 1, 1, 1, 0, 0).AddDays(lastChange);

            //Done to resolve the cross cultural  format issue while reading and converting the date format according to the
            //Windows machine culture info
            CtcDateOfLastParameterChangeModel.Value = myDate.ToString("d", Helper.CurrentCulture);
            CtcDateOfLastParameterChangeModel.Available = true;

            // Recomputed after loading because the comment reference and possibly the comment
            // value have just changed.
            UpdatePageState();

        }

        /// <summary>
        /// The page counts as changed when either the comment is modified or the note differs from
        /// the saved note.
        /// </summary>
        private void UpdatePageState()
        {
            if (CtcCommentModel == null)
            {
                return;
            }
            if (CtcCommentModel.Modified || (!fdtTextNote.Text.Equals(NotesfromDtm)))
            {
                PageState = ParameterState.ValueIsChangedByUser;
            }
            else
            {
                PageState = ParameterState.Neutral;
            }
        }

        /// <summary>
        /// When online, this never fills the fields itself. It only requests a read, and the page
        /// is filled by the completion event. If online status is unknown (null), nothing changes.
        /// </summary>
        public void LoadData()
        {
            try
            {
                bool? result = Helper.IsDtmOnline(DtmAccess.DtmCore.GetDTMInfo());
                if (result != null)
                {
                    if ((bool)result)
                    {
                        IsOnlineInt = 1;
                        if (RequiresReadInCurrentActiveSession)
                        {
                            DtmAccess.DtmParameters.UpdateModelRequest(ERequestType.RT_READ);
                        }
                    }
                    else
                    {
                        // Offline, only the note can differ, so the page state is derived from the
                        // note alone. All device-read fields are greyed out except the static
                        // order number.
                        IsOnlineInt = 0;
                        PageState = fdtTextNote.Text.Equals(NotesfromDtm) ? ParameterState.Neutral : ParameterState.ValueIsChangedByUser;
                        this.CtcProductNameModel.Available = false;
                        this.CtcSerialNumberModel.Available = false;
                        this.CtcSoftwareVersionModel.Available = false;
                        this.CtcOrderNumberModel.Available = true;
                        this.CtcFunctionModel.Available = false;
                        this.CtcCommentModel.Available = false;
                        this.CtcCommentModel.ReadOnly = true;
                        this.CtcParameterChangedByModel.Available = false;
                        this.CtcDateOfLastParameterChangeModel.Available = false;
                    }
                }
            }
            catch (System.Runtime.InteropServices.COMException)
            {
            }
        }
        #endregion
    }
}
