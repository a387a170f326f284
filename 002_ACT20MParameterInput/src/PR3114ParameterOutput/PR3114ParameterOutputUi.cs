/*
 * A WinForms panel edits a device's output parameters: the output type, the current or voltage
 * range, a limit-to-range flag and the action taken on error. AttachViewModelElement binds it to a
 * view model. It finds child control view models by tag, subscribes to range and limit changes,
 * then translates every caption and applies the user role. Each time the output type or a range
 * value changes, updateErrorActionChoices rebuilds the error action captions with the low or high
 * fallback value and its unit. ReleaseViewModelElement undoes the subscriptions, and
 * AttachViewModelElement calls it first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using ACT20MParameterInput.ListBoxControl;

namespace ACT20MParameterInput.PR3114ParameterOutput
{
    public class PR3114ParameterOutputUi : UserControlWithPanels, IApplicationView, IDtmUiArea<PR3114ParameterOutputViewModel>
    {
        /// <summary>
        /// Suffix appended to every tag lookup in AttachControlViewModels; it becomes ".Online"
        /// when the view model label ends that way, so the same panel can bind to that parameter
        /// set.
        /// </summary>
        private string onlineTag = string.Empty;

        private PR3114ParameterOutputViewModel _viewModel;

        private TextControlViewModel _limitToRangeViewModel;

        /// <summary>
        /// Filled from the error action choices, keyed by choice tag, before their captions are
        /// rewritten; Hashtable.Add throws if two choices share a tag.
        /// </summary>
        private Hashtable _errorActionStrings;

        /// <summary>
        /// Endpoints of one voltage output range; min may be larger than max for inverted ranges.
        /// </summary>
        private struct MinMax
        {
            public double min;
            public double max;
            public MinMax(double min, double max)
            {
                this.min = min;
                this.max = max;
            }

            /// <summary>
            /// Returns the larger endpoint whatever the order, e.g. (10.0, 2.0) gives 10.0.
            /// </summary>
            public double getHighest()
            {
                return (this.min > this.max) ? this.min : this.max;
            }
        }

        /// <summary>
        /// Indexed by the voltage range list value parsed as an integer; entries 6 to 11 are
        /// entries 0 to 5 with the endpoints swapped.
        /// </summary>
        private MinMax[] vOutRange = new MinMax[]{
            new MinMax(0.0, 1.0),
            new MinMax(0.2, 1.0),
            new MinMax(0.0, 5.0),
            new MinMax(1.0, 5.0),
            new MinMax(0.0, 10.0),
            new MinMax(2.0, 10.0),
            new MinMax(1.0, 0.0),
            new MinMax(1.0, 0.2),
            new MinMax(5.0, 0.0),
            new MinMax(5.0, 1.0),
            new MinMax(10.0, 0.0),
            new MinMax(10.0, 2.0)
        };

        public PR3114ParameterOutputUi()
        {
            //Set up the WinForm Controls from the InitializeComponent method
            InitializeComponent();
            // Hands the designer's tab pages and the output type combo box to the base class after
            // all controls exist.
            ConvertTabPagesToStackedPanels(tabSensorTypes, cbOutputType);
        }

        /// <summary>
        /// Does nothing when no view model is attached; each child view model is null-checked
        /// because its tag may not have been found during attach.
        /// </summary>
        public void ReleaseViewModelElement()
        {
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= HandleViewModelPropertyChanged;
                if (this.lbcVoltageOutputRange.ViewModelElement != null)
                {
                    this.lbcVoltageOutputRange.ViewModelElement.PropertyChanged -= HandleVoltageRangeChanged;
                }
                if (this.lbcCurrentOutputRange.ViewModelElement != null)
                {
                    this.lbcCurrentOutputRange.ViewModelElement.PropertyChanged -= HandleCurrentRangeChanged;
                }
                if (this._limitToRangeViewModel != null)
                {
                    this._limitToRangeViewModel.PropertyChanged -= HandleLimitToRangeChanged;
                }
                _viewModel = null;
            }
        }


        public void AttachViewModelElement(PR3114ParameterOutputViewModel viewModelElement)
        {
            // Releasing first keeps a re-attach from leaving handlers subscribed on the previous
            // view model.
            ReleaseViewModelElement();
            _viewModel = viewModelElement;
            _viewModel.PropertyChanged += HandleViewModelPropertyChanged;
            // The view model's Label must be non-null here, since EndsWith is called on it.
            if (_viewModel.Label.EndsWith(".Online"))
            {
                onlineTag = ".Online";
            }
            // A null property name makes UpdateProperty refresh everything, so the combo box shows
            // the current output type before the child controls are bound.
            UpdateProperty(null);
            AttachControlViewModels();
            
            UpdateLanguage();
            // Runs after attach and translation, so an operator still sees translated, filled-in
            // controls, only disabled.
            SetUserRole();
            // The help id is stored as the decimal string of the enum's integer value.
            _viewModel.HelpContextId = Convert.ToString(Convert.ToInt32(MyDtmController.HELP_ID.HELP_ID_PARAMETER_OUT));

        }

        public PR3114ParameterOutputViewModel ViewModelElement
        {
            get { return _viewModel; }
        }

        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateProperty(e.PropertyName);
        }

        private void UpdateProperty(string propertyName)
        {
            // Null or empty means a full refresh, which is how AttachViewModelElement uses it.
            bool updateAll = string.IsNullOrEmpty(propertyName);
            if (updateAll || propertyName == "OutputType")
            {
                cbOutputType.SelectedItem = ViewModelElement.getOutputTypeForUi();
            }
            if (propertyName == "Update" && ViewModelElement.Update == ACT20MParameterInput.PR3114Observe.PR3114ObserveViewModel.UpdateReason.UpdateAll)
            {
                cbOutputType.SelectedItem = ViewModelElement.getOutputTypeForUi();
                // Resetting Update to Done acknowledges the request; the check on UpdateAll stops
                // a second reselect if this assignment raises another notification.
                ViewModelElement.Update = ACT20MParameterInput.PR3114Observe.PR3114ObserveViewModel.UpdateReason.Done;
            }
        }

        private void AttachControlViewModels()
        {
            this.lbcVoltageOutputRange.SetApplicationView(this);
            this.lbcCurrentOutputRange.SetApplicationView(this);
            this.lbcErrorAction.SetApplicationView(this);
            
            stateIconOutputType.AttachViewModelElement(_viewModel.OutputTypeViewModel);

            // Control view models whose tag matches none of the four names are ignored.
            foreach (ControlViewModel controlViewModel in _viewModel.Controls)
            {
                if (controlViewModel.Tag == "TAG_VoltageOutputRange" + onlineTag)
                {
                    this.lbcVoltageOutputRange.AttachViewModelElement(controlViewModel as ListBoxControlViewModel);
                }
                else if (controlViewModel.Tag == "TAG_CurrentOutputRange" + onlineTag)
                {
                    this.lbcCurrentOutputRange.AttachViewModelElement(controlViewModel as ListBoxControlViewModel);
                    this.lbcCurrentOutputRange.ViewModelElement.ShowGroupBox = false;
                }
                else if (controlViewModel.Tag == "TAG_OutputErrorAction" + onlineTag)
                {
                    this.lbcErrorAction.AttachViewModelElement(controlViewModel as ListBoxControlViewModel);
                }
                else if (controlViewModel.Tag == "TAG_LimitOutputToRange" + onlineTag)
                {
                    this._limitToRangeViewModel = controlViewModel as TextControlViewModel;
                    // "1" means checked; if this changes the box, CheckedChanged fires and writes
                    // the same value back to the view model.
                    this.cbLimitToRange.Checked = this._limitToRangeViewModel.Value == "1";
                    this.stateIconLimitToRange.AttachViewModelElement(this._limitToRangeViewModel);
                }
            }

            this._errorActionStrings = new Hashtable();
            // Requires that a TAG_OutputErrorAction view model was found above, otherwise
            // ViewModelElement is null here.
            foreach(ChoiceViewModel choiceViewModel in this.lbcErrorAction.ViewModelElement.Choices)
            {
                this._errorActionStrings.Add(choiceViewModel.Tag, choiceViewModel.Caption);
            }
            updateErrorActionChoices();
            // Subscriptions come after the first caption build, so that build runs only once
            // during attach.
            this.lbcVoltageOutputRange.ViewModelElement.PropertyChanged += HandleVoltageRangeChanged;
            this.lbcCurrentOutputRange.ViewModelElement.PropertyChanged += HandleCurrentRangeChanged;
            this._limitToRangeViewModel.PropertyChanged += HandleLimitToRangeChanged;

           
        }
        
        void updateErrorActionChoices()
        {
            // Returns early until all three list controls are bound, which lets UpdateLanguage
            // call this before or after binding.
            if (this.lbcErrorAction.ViewModelElement == null || this.lbcCurrentOutputRange.ViewModelElement == null || this.lbcVoltageOutputRange.ViewModelElement == null)
            {
                return;
            }
            // Defaults describe a current output: fallback values 0 and 23 mA.
            string unit = "mA";
            string low = "0";
            string high = "23";
            // OutputType "1" selects voltage, matching the terminal picture chosen in
            // OnComboBoxSelectedIndexChanged.
            if (this.ViewModelElement.OutputType == "1")
            {
                unit = "V";

                int voltageRangeTag = Convert.ToInt16(this.lbcVoltageOutputRange.ViewModelElement.Value);
                // An index past the table keeps high at "23". Example: range tag 3 maps to (1.0,
                // 5.0), highest 5.0, times 1.1 is about 5.5.
                if (voltageRangeTag < vOutRange.Length) {
                    double d = vOutRange[voltageRangeTag].getHighest() * 1.1;
                    // Replacing the comma forces a dot decimal separator under cultures that
                    // format doubles with a comma.
                    high = d.ToString().Replace(',', '.');
                }
            }
            else
            {
                string currentRangeTag = this.lbcCurrentOutputRange.ViewModelElement.Value;
                // Current range values "1" and "4" raise the low fallback to 3.5 mA; every other
                // range keeps 0.
                if (currentRangeTag == "1" || currentRangeTag == "4")
                {
                    low = "3.5";
                }
            }

            // The copied list holds the same ChoiceViewModel objects, so captions are changed in
            // place and then handed back through SetChoices.
            IList<ChoiceViewModel> newChoices = new List<ChoiceViewModel>(this.lbcErrorAction.ViewModelElement.Choices);
            foreach (ChoiceViewModel choice in newChoices)
            {
                if (choice.Tag == "0")
                {
                    choice.Caption = TranslateText(404);
                }
                else if (choice.Tag == "1")
                {
                    // Tag "1" formats text 403 with the low value and unit; tag "2" below uses
                    // text 402 with the high value; tag "0" takes text 404 unformatted.
                    choice.Caption = string.Format(TranslateText(403), low, unit);
                }
                else if (choice.Tag == "2")
                {
                    choice.Caption = string.Format(TranslateText(402), high, unit);
                }
            }
            this.lbcErrorAction.ViewModelElement.SetChoices(newChoices);
        }

        int IApplicationView.GetLabelWidth(int defaultWidth)
        {
            // Fixed width of 50 for the list controls' labels; the default width is ignored.
            return 50;
        }

        void IApplicationView.SetTooltip(Control control, string caption)
        {
            toolTipController.SetToolTip(control, caption);
        }

        /// <summary>
        /// Private twin of the explicit interface method, so the class can set tooltips without
        /// casting to IApplicationView.
        /// </summary>
        private void SetTooltip(Control control, string caption)
        {
            toolTipController.SetToolTip(control, caption);
        }

        #region Event Handlers
        protected override void OnComboBoxSelectedIndexChanged()
        {
            // Writes the selected item's text to the view model, rebuilds the error captions for
            // the new type, then swaps the terminal picture.
            ViewModelElement.OutputType = comboBox.SelectedItem.ToString();
            updateErrorActionChoices();
            picBoxTerminalsOutput.Image = (ViewModelElement.OutputType == "1" ? Properties.Resources.terminalsOutputVoltage : Properties.Resources.terminalsOutputCurrent);
        }

        private void HandleVoltageRangeChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Value changes alter the range, so other notifications are ignored.
            if (e.PropertyName.Equals("Value"))
            {
                updateErrorActionChoices();
            }
        }

        private void HandleCurrentRangeChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("Value"))
            {
                updateErrorActionChoices();
            }
        }

        private void HandleLimitToRangeChanged(object sender, PropertyChangedEventArgs e)
        {
            // The null check covers notifications that arrive while no limit-to-range view model
            // is bound.
            if (e.PropertyName.Equals("Value") &&
                _limitToRangeViewModel != null)
            {
                cbLimitToRange.Checked = _limitToRangeViewModel.Value == "1" ? true : false;
            }
        }

        /// <summary>
        /// Also runs when Checked is set from code, writing "1" or "0" back through
        /// ApplyValueFromString; _limitToRangeViewModel must be bound by then.
        /// </summary>
        private void cbLimitToRange_CheckedChanged(object sender, EventArgs e)
        {
            string cbCheck = cbLimitToRange.Checked ? "1" : "0";
            _limitToRangeViewModel.ApplyValueFromString(cbCheck);
        }
        #endregion Event Handlers

        #region language
        /// <summary>
        /// Each caption and tooltip is looked up by numeric text id through the DTM controller, so
        /// the view model must be attached.
        /// </summary>
        void UpdateLanguage()
        {
            gbTerminalConnections.Text = TranslateText(317);

            gbChannelType.Text = TranslateText(400);
            gbRange.Text = TranslateText(406);
            cbLimitToRange.Text = TranslateText(405);
            this.lbcErrorAction.Label = TranslateText(401);

            this.lbcVoltageOutputRange.ToolTip = TranslateText(407);
            this.lbcCurrentOutputRange.ToolTip = TranslateText(408);
            this.lbcErrorAction.ToolTip = TranslateText(409);
            SetTooltip(cbOutputType, TranslateText(410));
            SetTooltip(gbChannelType, TranslateText(410));
            SetTooltip(cbLimitToRange, TranslateText(411));
            SetTooltip(gbRange, TranslateText(412));
            SetTooltip(gbTerminalConnections, TranslateText(413));
            SetTooltip(picBoxTerminalsOutput, TranslateText(413));

            // Rebuilds the error captions so their formatted texts use the current language.
            updateErrorActionChoices();
            TranslateOutputTypeChoices();
        }

        private void TranslateOutputTypeChoices()
        {
            // Only combo items 0 and 1 are replaced, and they are mirrored into OutputTypeChoices
            // in the same order, so the list holds two entries afterwards.
            ViewModelElement.OutputTypeChoices.Clear();
            cbOutputType.Items[0] = TranslateText(303);
            ViewModelElement.OutputTypeChoices.Add(cbOutputType.Items[0].ToString());
            cbOutputType.Items[1] = TranslateText(306);
            ViewModelElement.OutputTypeChoices.Add(cbOutputType.Items[1].ToString());
        }

        private string TranslateText(int textId)
        {
            return ViewModelElement.myDtmController.TranslateText(textId);
        }

        #endregion language

        #region userroles
        protected void SetUserRole()
        {
            // Operators get the whole panel disabled; nothing in this class enables it again.
            if (ViewModelElement.myDtmController.IsUserOperator())
            {
                this.Enabled = false;
            }
        }
        #endregion


        #region Windows Forms Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PR3114ParameterOutputUi));
            this.toolTipController = new System.Windows.Forms.ToolTip(this.components);
            this.cbOutputType = new System.Windows.Forms.ComboBox();
            this.gbChannelType = new System.Windows.Forms.GroupBox();
            this.stateIconOutputType = new SydaRio.DtmManager.DtmUi.WinFormsControls.ParameterStateIcon();
            this.tabSensorTypes = new System.Windows.Forms.TabControl();
            this.tpCurrent = new System.Windows.Forms.TabPage();
            this.flowLayoutCurrent = new System.Windows.Forms.FlowLayoutPanel();
            this.lbcCurrentOutputRange = new ACT20MParameterInput.ListBoxControl.ListBoxControlUi();
            this.tpVoltage = new System.Windows.Forms.TabPage();
            this.flowLayoutVoltage = new System.Windows.Forms.FlowLayoutPanel();
            this.lbcVoltageOutputRange = new ACT20MParameterInput.ListBoxControl.ListBoxControlUi();
            this.gbTerminalConnections = new System.Windows.Forms.GroupBox();
            this.picBoxTerminalsOutput = new System.Windows.Forms.PictureBox();
            this.cbLimitToRange = new System.Windows.Forms.CheckBox();
            this.lbcErrorAction = new ACT20MParameterInput.ListBoxControl.ListBoxControlUi();
            this.gbRange = new System.Windows.Forms.GroupBox();
            this.stateIconLimitToRange = new SydaRio.DtmManager.DtmUi.WinFormsControls.ParameterStateIcon();
            this.gbChannelType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stateIconOutputType)).BeginInit();
            this.tabSensorTypes.SuspendLayout();
            this.tpCurrent.SuspendLayout();
            this.flowLayoutCurrent.SuspendLayout();
            this.tpVoltage.SuspendLayout();
            this.flowLayoutVoltage.SuspendLayout();
            this.gbTerminalConnections.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxTerminalsOutput)).BeginInit();
            this.gbRange.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stateIconLimitToRange)).BeginInit();
            this.SuspendLayout();
            // 
            // cbOutputType
            // 
            this.cbOutputType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOutputType.FormattingEnabled = true;
            this.cbOutputType.Items.AddRange(new object[] {
            "Temperature",
            "Current",
            "Voltage"});
            this.cbOutputType.Location = new System.Drawing.Point(65, 22);
            this.cbOutputType.Name = "cbOutputType";
            this.cbOutputType.Size = new System.Drawing.Size(100, 21);
            this.cbOutputType.TabIndex = 6;
            // 
            // gbChannelType
            // 
            this.gbChannelType.Controls.Add(this.stateIconOutputType);
            this.gbChannelType.Controls.Add(this.cbOutputType);
            this.gbChannelType.Location = new System.Drawing.Point(15, 13);
            this.gbChannelType.Name = "gbChannelType";
            this.gbChannelType.Size = new System.Drawing.Size(380, 57);
            this.gbChannelType.TabIndex = 7;
            this.gbChannelType.TabStop = false;
            this.gbChannelType.Text = "Output type";
            // 
            // stateIconOutputType
            // 
            this.stateIconOutputType.Image = ((System.Drawing.Image)(resources.GetObject("stateIconOutputType.Image")));
            this.stateIconOutputType.Location = new System.Drawing.Point(25, 22);
            this.stateIconOutputType.Margin = new System.Windows.Forms.Padding(0);
            this.stateIconOutputType.Name = "stateIconOutputType";
            this.stateIconOutputType.Size = new System.Drawing.Size(20, 20);
            this.stateIconOutputType.State = SydaRio.DtmManager.DtmUi.ViewModel.ParameterState.Neutral;
            this.stateIconOutputType.StateMessage = "";
            this.stateIconOutputType.TabIndex = 11;
            this.stateIconOutputType.TabStop = false;
            // 
            // tabSensorTypes
            // 
            this.tabSensorTypes.Controls.Add(this.tpCurrent);
            this.tabSensorTypes.Controls.Add(this.tpVoltage);
            this.tabSensorTypes.Location = new System.Drawing.Point(6, 19);
            this.tabSensorTypes.Name = "tabSensorTypes";
            this.tabSensorTypes.SelectedIndex = 0;
            this.tabSensorTypes.Size = new System.Drawing.Size(312, 67);
            this.tabSensorTypes.TabIndex = 10;
            // 
            // tpCurrent
            // 
            this.tpCurrent.Controls.Add(this.flowLayoutCurrent);
            this.tpCurrent.Location = new System.Drawing.Point(4, 22);
            this.tpCurrent.Name = "tpCurrent";
            this.tpCurrent.Size = new System.Drawing.Size(304, 41);
            this.tpCurrent.TabIndex = 1;
            this.tpCurrent.Text = "Current";
            this.tpCurrent.UseVisualStyleBackColor = true;
            // 
            // flowLayoutCurrent
            // 
            this.flowLayoutCurrent.Controls.Add(this.lbcCurrentOutputRange);
            this.flowLayoutCurrent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutCurrent.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutCurrent.Name = "flowLayoutCurrent";
            this.flowLayoutCurrent.Size = new System.Drawing.Size(304, 41);
            this.flowLayoutCurrent.TabIndex = 12;
            // 
            // lbcCurrentOutputRange
            // 
            this.lbcCurrentOutputRange.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lbcCurrentOutputRange.ComboBoxWidth = 100;
            this.lbcCurrentOutputRange.Label = "Group";
            this.lbcCurrentOutputRange.Location = new System.Drawing.Point(3, 3);
            this.lbcCurrentOutputRange.Name = "lbcCurrentOutputRange";
            this.lbcCurrentOutputRange.ShowGroupBox = false;
            this.lbcCurrentOutputRange.ShowLabel = false;
            this.lbcCurrentOutputRange.Size = new System.Drawing.Size(248, 40);
            this.lbcCurrentOutputRange.TabIndex = 14;
            this.lbcCurrentOutputRange.TabStop = false;
            this.lbcCurrentOutputRange.Tag = "TAG_InputLimitedCurrentRange";
            // 
            // tpVoltage
            // 
            this.tpVoltage.Controls.Add(this.flowLayoutVoltage);
            this.tpVoltage.Location = new System.Drawing.Point(4, 22);
            this.tpVoltage.Name = "tpVoltage";
            this.tpVoltage.Size = new System.Drawing.Size(304, 41);
            this.tpVoltage.TabIndex = 2;
            this.tpVoltage.Text = "Voltage";
            this.tpVoltage.UseVisualStyleBackColor = true;
            // 
            // flowLayoutVoltage
            // 
            this.flowLayoutVoltage.Controls.Add(this.lbcVoltageOutputRange);
            this.flowLayoutVoltage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutVoltage.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutVoltage.Name = "flowLayoutVoltage";
            this.flowLayoutVoltage.Size = new System.Drawing.Size(304, 41);
            this.flowLayoutVoltage.TabIndex = 13;
            // 
            // lbcVoltageOutputRange
            // 
            this.lbcVoltageOutputRange.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lbcVoltageOutputRange.ComboBoxWidth = 100;
            this.lbcVoltageOutputRange.Label = "Group";
            this.lbcVoltageOutputRange.Location = new System.Drawing.Point(3, 3);
            this.lbcVoltageOutputRange.Name = "lbcVoltageOutputRange";
            this.lbcVoltageOutputRange.ShowGroupBox = false;
            this.lbcVoltageOutputRange.ShowLabel = false;
            this.lbcVoltageOutputRange.Size = new System.Drawing.Size(269, 40);
            this.lbcVoltageOutputRange.TabIndex = 13;
            this.lbcVoltageOutputRange.TabStop = false;
            this.lbcVoltageOutputRange.Tag = "TAG_InputLimitedVoltageRange";
            // 
            // gbTerminalConnections
            // 
            this.gbTerminalConnections.Controls.Add(this.picBoxTerminalsOutput);
            this.gbTerminalConnections.Location = new System.Drawing.Point(15, 284);
            this.gbTerminalConnections.Name = "gbTerminalConnections";
            this.gbTerminalConnections.Size = new System.Drawing.Size(380, 270);
            this.gbTerminalConnections.TabIndex = 10;
            this.gbTerminalConnections.TabStop = false;
            this.gbTerminalConnections.Text = "Terminal connections";
            // 
            // picBoxTerminalsOutput
            // 
            this.picBoxTerminalsOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picBoxTerminalsOutput.Image = global::ACT20MParameterInput.Properties.Resources.terminalsOutputCurrent;
            this.picBoxTerminalsOutput.Location = new System.Drawing.Point(3, 16);
            this.picBoxTerminalsOutput.Name = "picBoxTerminalsOutput";
            this.picBoxTerminalsOutput.Size = new System.Drawing.Size(374, 251);
            this.picBoxTerminalsOutput.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picBoxTerminalsOutput.TabIndex = 2;
            this.picBoxTerminalsOutput.TabStop = false;
            // 
            // cbLimitToRange
            // 
            this.cbLimitToRange.AutoSize = true;
            this.cbLimitToRange.Location = new System.Drawing.Point(65, 92);
            this.cbLimitToRange.Name = "cbLimitToRange";
            this.cbLimitToRange.Size = new System.Drawing.Size(89, 17);
            this.cbLimitToRange.TabIndex = 12;
            this.cbLimitToRange.Text = "Limit to range";
            this.cbLimitToRange.UseVisualStyleBackColor = true;
            this.cbLimitToRange.CheckedChanged += new System.EventHandler(this.cbLimitToRange_CheckedChanged);
            // 
            // lbcErrorAction
            // 
            this.lbcErrorAction.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lbcErrorAction.ComboBoxWidth = 140;
            this.lbcErrorAction.Label = "Group";
            this.lbcErrorAction.Location = new System.Drawing.Point(15, 210);
            this.lbcErrorAction.Name = "lbcErrorAction";
            this.lbcErrorAction.ShowGroupBox = true;
            this.lbcErrorAction.ShowLabel = false;
            this.lbcErrorAction.Size = new System.Drawing.Size(380, 68);
            this.lbcErrorAction.TabIndex = 14;
            this.lbcErrorAction.TabStop = false;
            this.lbcErrorAction.Tag = "";
            // 
            // gbRange
            // 
            this.gbRange.Controls.Add(this.stateIconLimitToRange);
            this.gbRange.Controls.Add(this.cbLimitToRange);
            this.gbRange.Controls.Add(this.tabSensorTypes);
            this.gbRange.Location = new System.Drawing.Point(15, 76);
            this.gbRange.Name = "gbRange";
            this.gbRange.Size = new System.Drawing.Size(380, 128);
            this.gbRange.TabIndex = 15;
            this.gbRange.TabStop = false;
            this.gbRange.Text = "Range";
            // 
            // stateIconLimitToRange
            // 
            this.stateIconLimitToRange.Image = ((System.Drawing.Image)(resources.GetObject("stateIconLimitToRange.Image")));
            this.stateIconLimitToRange.Location = new System.Drawing.Point(25, 89);
            this.stateIconLimitToRange.Margin = new System.Windows.Forms.Padding(0);
            this.stateIconLimitToRange.Name = "stateIconLimitToRange";
            this.stateIconLimitToRange.Size = new System.Drawing.Size(20, 20);
            this.stateIconLimitToRange.State = SydaRio.DtmManager.DtmUi.ViewModel.ParameterState.Neutral;
            this.stateIconLimitToRange.StateMessage = "";
            this.stateIconLimitToRange.TabIndex = 13;
            this.stateIconLimitToRange.TabStop = false;
            // 
            // PR3114ParameterOutputUi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.gbChannelType);
            this.Controls.Add(this.gbRange);
            this.Controls.Add(this.lbcErrorAction);
            this.Controls.Add(this.gbTerminalConnections);
            this.Name = "PR3114ParameterOutputUi";
            this.Size = new System.Drawing.Size(420, 580);
            this.gbChannelType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.stateIconOutputType)).EndInit();
            this.tabSensorTypes.ResumeLayout(false);
            this.tpCurrent.ResumeLayout(false);
            this.flowLayoutCurrent.ResumeLayout(false);
            this.tpVoltage.ResumeLayout(false);
            this.flowLayoutVoltage.ResumeLayout(false);
            this.gbTerminalConnections.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxTerminalsOutput)).EndInit();
            this.gbRange.ResumeLayout(false);
            this.gbRange.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stateIconLimitToRange)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ToolTip toolTipController;
        private System.Windows.Forms.ComboBox cbOutputType;
        private System.Windows.Forms.GroupBox gbChannelType;
        private System.Windows.Forms.TabControl tabSensorTypes;
        private System.Windows.Forms.TabPage tpCurrent;
        private System.Windows.Forms.TabPage tpVoltage;
        private System.Windows.Forms.GroupBox gbTerminalConnections;
        private FlowLayoutPanel flowLayoutCurrent;
        private FlowLayoutPanel flowLayoutVoltage;
        private SydaRio.DtmManager.DtmUi.WinFormsControls.ParameterStateIcon stateIconOutputType;
        private PictureBox picBoxTerminalsOutput;
        /// <summary>
        /// These three list controls are bound in AttachControlViewModels by the view models' tags;
        /// the Tag values set on the controls by the designer play no part in that matching.
        /// </summary>
        private ListBoxControlUi lbcVoltageOutputRange;
        private ListBoxControlUi lbcCurrentOutputRange;
        private CheckBox cbLimitToRange;
        private ListBoxControlUi lbcErrorAction;
        private GroupBox gbRange;
        private SydaRio.DtmManager.DtmUi.WinFormsControls.ParameterStateIcon stateIconLimitToRange;
        private IContainer components;
        #endregion Windows Forms Designer generated code
    }
}
