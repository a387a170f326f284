using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Act20cParameterUI.Controls;
using Act20cParameterUI.DtmIntegration;
using Act20cParameterUI.FdtActiveX;
using Act20cParameterUI.Properties;
using ACT20CInterfacesLib;
using Interop.dtmMANAGERSatellite_01;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using System.Globalization;
using System.ComponentModel;
using Act20cParameterUI.DtmIntegration.XmlEntities;
using Int32IpAddressControl = Act20cParameterUI.Controls.Int32IpAddressControl;

namespace Act20cParameterUI.UiParameterCommunication
{
    internal class CommunicationParameterUi : UserControl, IParameterView, IApplicationView
    {
        private readonly TextResources TextResources;
        private readonly DtmAccess DtmAccess;
        private long DhcpActivatedParam;
        private bool HasLoadData;
        private bool UiShowsOnlineState;

        private readonly Collection<ParameterControlViewModel> ViewModels =
            new Collection<ParameterControlViewModel>();

        private ChoiceViewModel DhcpActivatedViewModel;
        private ChoiceViewModel DhcpDeactivatedViewModel;
        private OptionControlViewModel DhcpOptionViewModel;
        private Int32IpAddressControl.Int32IpAddressControlViewModel IpAddressViewModel;

        private Int32IpAddressControl.Int32IpAddressControlViewModel SubnetViewModel;

        private Int32IpAddressControl.Int32IpAddressControlViewModel
            GatewayIpAddressViewModel;

        private bool UpdatingFromDtm = true;

        private IContainer components;
        private ToolTip toolTipController;
        private GroupBox gbAddressSettings;
        private Int32IpAddressControl.Int32IpAddressControl ipacIpAddress;
        private Int32IpAddressControl.Int32IpAddressControl ipacGatewayAddress;
        private Int32IpAddressControl.Int32IpAddressControl ipacSubnetMask;
        private FdtOptionControlWithoutLabel dhcpOption;
        private GroupBox gbTerminal;
        private PictureBox pictureBox;


        public CommunicationParameterUi(DtmAccess dtmAccess)
        {
            InitializeComponent();

            TextResources = dtmAccess.TextResources;
            DtmAccess = dtmAccess;
            UiShowsOnlineState = IsOnline;

            InitControls();
            AttachViewModels();
            SetControlTooltips();
            ConnectEvents(true);
        }

        private void SetControlTooltips()
        {
            dhcpOption.SetApplicationView(this);
            ipacIpAddress.SetApplicationView(this);
            ipacSubnetMask.SetApplicationView(this);
            ipacGatewayAddress.SetApplicationView(this);

            dhcpOption.OptionTooltip = TextResources.TranslateText("TOOLTIP_COMM_PARAM_DHCP");
            IpAddressViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_COMM_PARAM_IPADDR");
            SubnetViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_COMM_PARAM_SUBNET");
            GatewayIpAddressViewModel.Tooltip =
                TextResources.TranslateText("TOOLTIP_COMM_PARAM_GATEWAY");
        }

        private void InitControls()
        {
            gbTerminal.Text = TextResources.TranslateText("UI_GROUP_BOX_COMMUNICATION_TERMINAL_CONNECTIONS");
            pictureBox.Image = Resources.Terminal_Ground_Rj45;
        }

        private void SetStateAsUnavailable(bool available)
        {
            PageState = available ? ParameterState.Neutral : ParameterState.InsecureValue;
            SendPageStateChanged();
            foreach (var viewModel in ViewModels)
            {
                viewModel.Available = available;
            }
        }

        private bool IsOnline
        {
            get
            {
                var baseServices = DtmAccess.DtmCore as IDTMBaseServices;
                if (baseServices != null)
                {
                    var isOnline = Helper.IsDtmOnline(baseServices.GetDTMInfo());
                    if (isOnline.HasValue)
                    {
                        return isOnline.Value;
                    }
                }
                return false;
            }
        }

        private void AttachViewModels()
        {
            DhcpActivatedViewModel = new ChoiceViewModel
            {
                Caption = TextResources.TranslateText("communicationSettingsDhcpActivated"),
                Tag = ControlTag.DhcpActivated.ToString()
            };
            DhcpDeactivatedViewModel = new ChoiceViewModel
            {
                Caption = TextResources.TranslateText("communicationSettingsDhcpDeactivated"),
                Tag = ControlTag.DhcpDeactivated.ToString()
            };

            DhcpOptionViewModel = new OptionControlViewModel { Tag = ControlTag.DhcpOption.ToString() };
            DhcpOptionViewModel.SetChoices(new ChoiceViewModel[]
            {
                DhcpActivatedViewModel,
                DhcpDeactivatedViewModel
            });
            dhcpOption.AttachViewModelElement(DhcpOptionViewModel);
            ViewModels.Add(DhcpOptionViewModel);
            
            IpAddressViewModel = new Int32IpAddressControl.Int32IpAddressControlViewModel
            {
                Label = TextResources.TranslateText("communicationSettingsIpAddress"),
                Tag = ControlTag.IpAddress.ToString()
            };
            ipacIpAddress.AttachViewModelElement(IpAddressViewModel);
            ViewModels.Add(IpAddressViewModel);

            SubnetViewModel = new Int32IpAddressControl.Int32IpAddressControlViewModel
            {
                Label = TextResources.TranslateText("communicationSettingsSubnetMask"),
                Tag = ControlTag.SubnetMask.ToString()
            };
            ipacSubnetMask.AttachViewModelElement(SubnetViewModel);
            ViewModels.Add(SubnetViewModel);

            GatewayIpAddressViewModel = new Int32IpAddressControl.Int32IpAddressControlViewModel
            {
                Label = TextResources.TranslateText("communicationSettingsGateway"),
                Tag = ControlTag.GatewayIpAddress.ToString()
            };
            ipacGatewayAddress.AttachViewModelElement(GatewayIpAddressViewModel);
            ViewModels.Add(GatewayIpAddressViewModel);
        }

        #region IParameterView Members
        public event EventHandler<EventArgs> PageStateChanged;
        public string NavigationText
        {
            get
            {
                return TextResources.TranslateText("UI_TEXT_NAVIGATION_AREA_COMMUNICATION_PARAMS");
            }
        }

        public UserControl Control
        {
            get { return this; }
        }

        public ParameterState PageState { get; private set; }

        public void EnableView(bool enable) {
            dhcpOption.Enabled = enable;
            ipacIpAddress.Enabled = enable;
            ipacSubnetMask.Enabled = enable;
            ipacGatewayAddress.Enabled = enable;
        }
        public void Activate()
        {
            this.ReloadData();
        }

        public void Deactivate()
        {
        }

        public void ReloadData()
        {
            if (UiShowsOnlineState != IsOnline)
            {
                UiShowsOnlineState = IsOnline;
                HasLoadData = false;
            }

            if (HasLoadData)
            {
                return;
            }

            SetStateAsUnavailable(!UiShowsOnlineState);

            if (UiShowsOnlineState)
            {
                try
                {
                    DtmAccess.DtmParameters.UpdateModelRequest(
                        ERequestType.UPDATE_ACTION_COMMUNICATION_SETTINGS);
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    // Could not load data from DTM
                }
            }
            else
            {
                UpdateUserInterface(UOnline);
                HasLoadData = true;
            }
        }

        public void ApplyChanges()
        {
            bool modified = false;
            foreach (var controlViewModel in this.ViewModels)
            {
                if (controlViewModel.Modified)
                {
                    if (SetControlValues(controlViewModel))
                    {
                        controlViewModel.Modified = false;
                        modified = true;
                    }
                }
            }

            ApplyWorkingData();

            if (modified && !UiShowsOnlineState)
            {
                DtmAccess.DtmParameters.PublishChangesOfOfflineModelToFrame();
            }

            UpdatePageState();
        }
        #endregion

        private void ConnectEvents(bool connect)
        {
            foreach (ParameterControlViewModel viewModel in ViewModels)
            {
                if (connect)
                {
                    viewModel.PropertyChanged +=
                        HandleControlPropertyChanged;
                }
                else
                {
                    viewModel.PropertyChanged -=
                        HandleControlPropertyChanged;
                }
            }
            if (connect)
            {
                DtmAccess.UpdateUi += OnDtmAccessUpdateUi;
            }
            else
            {
                DtmAccess.UpdateUi -= OnDtmAccessUpdateUi;
            }

            Click += OnViewClick;
        }

        private void OnViewClick(object sender, EventArgs args)
        {
            dhcpOption.Focus();
        }

        private void OnDtmAccessUpdateUi(object sender, UpdateUiEventArgs args)
        {
            UpdateUiArgs uiArgs = args.UpdateUiArgs;
            if (uiArgs.Reason == 5002)
            {
                if (
                    String.Compare(uiArgs.Details.ToString(), "SUCCESS", StringComparison.OrdinalIgnoreCase) ==
                    0)
                {
                    HasLoadData = true;
                    UpdateUserInterface(UOnline);
                }
            }

            if (args.UpdateUiArgs.Reason == 9000)
            {
                HasLoadData = false;
                ReloadData();
            }

            if (args.UpdateUiArgs.Reason == 8000 ||
                args.UpdateUiArgs.Reason == 8002)
            {
                if (
                    String.Compare(uiArgs.Details.ToString(), "SUCCESS", StringComparison.OrdinalIgnoreCase) ==
                    0)
                {
                    HasLoadData = false;
                    ReloadData();
                }
            }

            if (args.UpdateUiArgs.Reason == Constants.UpdateReason.DtmStatusChanged)
            {
                var isOnline = Helper.IsDtmOnline(args.UpdateUiArgs.Details.ToString());
                if (isOnline.HasValue)
                {
                    if (UiShowsOnlineState != isOnline.Value)
                    {
                        UiShowsOnlineState = isOnline.Value;
                        HasLoadData = false;
                    }
                }
            }
        }

        public void UpdateUserInterface(uint online)
        {
            UpdatingFromDtm = true;
            bool enableIpChow = false;

            if (TryGetParameter(online, EParameterIdentifier.P_DEV_CONN_TYPE_SET_BITS, out DhcpActivatedParam))
            {
                DhcpOptionViewModel.Value = (DhcpActivatedParam & 1) != 0 ?
                    ControlTag.DhcpActivated.ToString() : ControlTag.DhcpDeactivated.ToString();
                if (online != 0)
                {
                    if (DhcpOptionViewModel.Value != ControlTag.DhcpActivated.ToString())
                    {
                        enableIpChow = true;
                    }
                }
                DhcpOptionViewModel.Available = true;
            }

            var enableChow = Convert.ToUInt16(enableIpChow);
            UpdateIpAddress(enableChow);
            UpdatingFromDtm = false;
            UpdatePageState();
        }

        private void UpdateIpAddress(uint onlineValue)
        {
            long value;
            if (TryGetParameter(onlineValue, EParameterIdentifier.P_DEV_CONN_TCPIP_IP, out value))
            {
                IpAddressViewModel.Value = new IPAddress(value);
                IpAddressViewModel.WorkingDataValue= IpAddressViewModel.Value;
                IpAddressViewModel.Available = true;
            }

            if (TryGetParameter(onlineValue, EParameterIdentifier.P_DEV_CONN_TCPIP_SM, out value))
            {
                SubnetViewModel.Value = new IPAddress(value);
                SubnetViewModel.WorkingDataValue = SubnetViewModel.Value;
                SubnetViewModel.Available = true;
            }

            if (TryGetParameter(onlineValue, EParameterIdentifier.P_DEV_CONN_TCPIP_GW, out value))
            {
                GatewayIpAddressViewModel.Value = new IPAddress(value);
                GatewayIpAddressViewModel.WorkingDataValue = GatewayIpAddressViewModel.Value;
                GatewayIpAddressViewModel.Available = true;
            }
        }

        private bool TryGetParameter(uint online, EParameterIdentifier parameterId, out long value)
        {
            value = -1;
            try
            {
                string xml = DtmAccess.DtmParameters.GetParameterDescription(
                    online, EViewId.VIEW_ID_ACT20C_EXPERT_PARAMETER_VIEW, parameterId);
                XmlEntityDeserializer xmlEntityCreator = new XmlEntityDeserializer();

                if (Int64.TryParse(xmlEntityCreator.ReadControlDataInfo(xml).Value,
                    NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite,
                    CultureInfo.InvariantCulture, out value))
                {
                    return true;
                }
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                // A COMException was thrown while retrieving the parameter value
            }
            return false;
        }

        private void ApplyWorkingData()
        {
            IpAddressViewModel.WorkingDataValue = IpAddressViewModel.Value;
            GatewayIpAddressViewModel.WorkingDataValue = GatewayIpAddressViewModel.Value;
            SubnetViewModel.WorkingDataValue = SubnetViewModel.Value;
        }

        private void HandleControlPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "Value")
            {
                var viewModel = sender as ParameterControlViewModel;
                if (viewModel != null)
                {
                    this.OnControlValueChanged(viewModel);
                    this.UpdatePageState();
                }
            }
        }

        private void UpdatePageState()
        {
            var state = ParameterState.Neutral;
            foreach (var viewModel in ViewModels)
                if (viewModel.State > state)
                    state = viewModel.State;

            if (this.PageState != state)
            {
                this.PageState = state;
                this.SendPageStateChanged();
            }
        }

        /// <summary>
        /// Sends the page state changed.
        /// </summary>
        private void SendPageStateChanged()
        {
            EventHandler<EventArgs> handler = this.PageStateChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnControlValueChanged(ParameterControlViewModel parameterControlViewModel)
        {
            bool isEnabled = DhcpOptionViewModel.Value.ToString(CultureInfo.InvariantCulture).Equals(ControlTag.DhcpActivated.ToString());
            IpAddressViewModel.Enabled = !isEnabled;
            SubnetViewModel.Enabled = !isEnabled;
            GatewayIpAddressViewModel.Enabled = !isEnabled;

            if (UpdatingFromDtm || !HasLoadData)
            {
                return;
            }

            if (parameterControlViewModel.Tag.Equals(ControlTag.DhcpOption.ToString()))
            {
                string value = DhcpOptionViewModel.Value.ToString(CultureInfo.InvariantCulture);
                if (value == ControlTag.DhcpActivated.ToString()) {
                    parameterControlViewModel.Modified = ((DhcpActivatedParam & 1) == 0);
                } else {
                    parameterControlViewModel.Modified = ((DhcpActivatedParam & 1) != 0);
                }
            }
            else
            {
                var vm = parameterControlViewModel as Int32IpAddressControl.
                    Int32IpAddressControlViewModel;
                if (vm != null)
                {
                    vm.Modified = !vm.WorkingDataValue.Equals(vm.Value);
                }
            }
        }

        private bool SetControlValues(ParameterControlViewModel parameterControlViewModel)
        {
            bool modified = false;

            var optionViewModel = parameterControlViewModel as TypedParameterControlViewModel<string>;
            var ipViewModel = parameterControlViewModel as TypedParameterControlViewModel<IPAddress>;

            if (optionViewModel != null)
            {
                if (parameterControlViewModel.Tag.Equals(ControlTag.DhcpOption.ToString()))
                {
                    if (DhcpOptionViewModel.Value == ControlTag.DhcpActivated.ToString())
                    {
                        DhcpActivatedParam |= 1;
                    }
                    else
                    {
                        DhcpActivatedParam &= ~(1);
                    }

                    modified = TrySetParameter(UOnline, EParameterIdentifier.P_DEV_CONN_TYPE_SET_BITS,
                        DhcpActivatedParam.ToString(
                            CultureInfo.InvariantCulture));
                }
            }

            var ipacOnlineOnly = Convert.ToUInt16(
                (DhcpOptionViewModel.Value == ControlTag.DhcpDeactivated.ToString() &&
                 UOnline != 0));
            if (ipViewModel != null)
                if (parameterControlViewModel.Tag.Equals(ControlTag.IpAddress.ToString()))
                {
                    modified = TrySetParameter(ipacOnlineOnly,
                        EParameterIdentifier.P_DEV_CONN_TCPIP_IP,
                        ipViewModel.ConvertValueToString());
                }

            if (ipViewModel != null)
            {
                if (parameterControlViewModel.Tag.Equals(ControlTag.SubnetMask.ToString()))
                {
                    modified = TrySetParameter(ipacOnlineOnly, EParameterIdentifier.P_DEV_CONN_TCPIP_SM,
                        ipViewModel.ConvertValueToString());
                }
            }

            if (ipViewModel != null)
            {
                if (parameterControlViewModel.Tag.Equals(ControlTag.GatewayIpAddress.ToString()))
                {
                    modified = TrySetParameter(ipacOnlineOnly, EParameterIdentifier.P_DEV_CONN_TCPIP_GW,
                        ipViewModel.ConvertValueToString());
                }
            }

            return modified;
        }

        uint UOnline
        {
            get
            {
                if (!UiShowsOnlineState)
                {
                    return 0;
                }
                
                return 1;
            }
        }
        
        private bool TrySetParameter(uint online,
            EParameterIdentifier parameterId, string value)
        {
            try
            {
                DtmAccess.DtmParameters.SetParameterEngineeringValue(
                    online,
                    EViewId.VIEW_ID_ACT20C_EXPERT_PARAMETER_VIEW,
                    parameterId, ref value);
                return true;
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                // A COMException was thrown while writing the parameter value to the DTM
                return false;
            }
        }

        private enum ControlTag
        {
            DhcpActivated,
            DhcpDeactivated,
            DhcpOption,
            IpAddress,
            SubnetMask,
            GatewayIpAddress
        }

        #region IApplicationView Members
        public int GetLabelWidth(int defaultWidth)
        {
            return defaultWidth;
        }

        public void SetTooltip(Control control, string caption)
        {
            toolTipController.SetToolTip(control, caption);
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                ReleaseViewModels();
            }
            base.Dispose(disposing);
        }

        private void ReleaseViewModels()
        {
            dhcpOption.ReleaseViewModelElement();
            ipacGatewayAddress.ReleaseViewModelElement();
            ipacIpAddress.ReleaseViewModelElement();
            ipacSubnetMask.ReleaseViewModelElement();
        }
        #endregion

        #region Component Designer generated code
        [System.CodeDom.Compiler.GeneratedCode("Visual Studio 2010 Designer", "10.0.0.0")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTipController = new System.Windows.Forms.ToolTip(this.components);
            this.gbAddressSettings = new System.Windows.Forms.GroupBox();
            this.gbTerminal = new System.Windows.Forms.GroupBox();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.dhcpOption = new Act20cParameterUI.Controls.FdtOptionControlWithoutLabel();
            this.ipacGatewayAddress = new Act20cParameterUI.Controls.Int32IpAddressControl.Int32IpAddressControl();
            this.ipacSubnetMask = new Act20cParameterUI.Controls.Int32IpAddressControl.Int32IpAddressControl();
            this.ipacIpAddress = new Act20cParameterUI.Controls.Int32IpAddressControl.Int32IpAddressControl();
            this.gbAddressSettings.SuspendLayout();
            this.gbTerminal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // gbAddressSettings
            // 
            this.gbAddressSettings.Controls.Add(this.ipacGatewayAddress);
            this.gbAddressSettings.Controls.Add(this.ipacSubnetMask);
            this.gbAddressSettings.Controls.Add(this.ipacIpAddress);
            this.gbAddressSettings.Location = new System.Drawing.Point(15, 59);
            this.gbAddressSettings.Name = "gbAddressSettings";
            this.gbAddressSettings.Padding = new System.Windows.Forms.Padding(10);
            this.gbAddressSettings.Size = new System.Drawing.Size(500, 121);
            this.gbAddressSettings.TabIndex = 2;
            this.gbAddressSettings.TabStop = false;
            // 
            // gbTerminal
            // 
            this.gbTerminal.Controls.Add(this.pictureBox);
            this.gbTerminal.Location = new System.Drawing.Point(15, 197);
            this.gbTerminal.Name = "gbTerminal";
            this.gbTerminal.Padding = new System.Windows.Forms.Padding(10);
            this.gbTerminal.Size = new System.Drawing.Size(500, 357);
            this.gbTerminal.TabIndex = 3;
            this.gbTerminal.TabStop = false;
            this.gbTerminal.Text = "groupBox1";
            // 
            // pictureBox
            // 
            this.pictureBox.Location = new System.Drawing.Point(202, 26);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(285, 316);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            // 
            // dhcpOption
            // 
            this.dhcpOption.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.dhcpOption.LabelLines = 1;
            this.dhcpOption.Location = new System.Drawing.Point(35, 33);
            this.dhcpOption.Name = "dhcpOption";
            this.dhcpOption.OptionTooltip = null;
            this.dhcpOption.Size = new System.Drawing.Size(380, 20);
            this.dhcpOption.TabIndex = 1;
            this.dhcpOption.Tooltip = null;
            // 
            // ipacGatewayAddress
            // 
            this.ipacGatewayAddress.LabelLines = 1;
            this.ipacGatewayAddress.Location = new System.Drawing.Point(20, 79);
            this.ipacGatewayAddress.Name = "ipacGatewayAddress";
            this.ipacGatewayAddress.Size = new System.Drawing.Size(467, 30);
            this.ipacGatewayAddress.TabIndex = 4;
            this.ipacGatewayAddress.Tag = this.ipacGatewayAddress.Name;
            this.ipacGatewayAddress.Tooltip = null;
            // 
            // ipacSubnetMask
            // 
            this.ipacSubnetMask.LabelLines = 1;
            this.ipacSubnetMask.Location = new System.Drawing.Point(20, 51);
            this.ipacSubnetMask.Name = "ipacSubnetMask";
            this.ipacSubnetMask.Size = new System.Drawing.Size(467, 30);
            this.ipacSubnetMask.TabIndex = 3;
            this.ipacSubnetMask.Tag = this.ipacSubnetMask.Name;
            this.ipacSubnetMask.Tooltip = null;
            // 
            // ipacIpAddress
            // 
            this.ipacIpAddress.LabelLines = 1;
            this.ipacIpAddress.Location = new System.Drawing.Point(20, 23);
            this.ipacIpAddress.Name = "ipacIpAddress";
            this.ipacIpAddress.Size = new System.Drawing.Size(467, 30);
            this.ipacIpAddress.TabIndex = 2;
            this.ipacIpAddress.Tag = this.ipacIpAddress.Name;
            this.ipacIpAddress.Tooltip = null;
            // 
            // CommunicationParameterUi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.gbTerminal);
            this.Controls.Add(this.dhcpOption);
            this.Controls.Add(this.gbAddressSettings);
            this.Name = "CommunicationParameterUi";
            this.Padding = new System.Windows.Forms.Padding(15);
            this.Size = new System.Drawing.Size(533, 572);
            this.gbAddressSettings.ResumeLayout(false);
            this.gbTerminal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
