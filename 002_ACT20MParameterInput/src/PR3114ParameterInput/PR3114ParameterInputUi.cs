/*
 * Windows Forms page that shows a PR3114ParameterInputViewModel: attaching subscribes to the
 * InputType view model and builds the controls, either at once or, without a parent yet, on the
 * next parent change. Building asks the UiManager for a control per view model, stacks
 * TempSensorTypeControlUi instances in the group box and puts all others in the flow panel.
 * Selection flows both ways: a change of InputType's Value sets every input type's IsSelected, and
 * a user pick writes the picked label to InputType, with _updatingSelection breaking the loop.
 * Releasing undoes every subscription and disposes the built controls; Dispose releases too.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ACT20MParameterInput.TempSensorType;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;

namespace ACT20MParameterInput.PR3114ParameterInput
{
    /// <summary>
    /// The input page (offline or online view). The input types are TempSensorTypeControls with
    /// radio buttons: the selected one is the view model's InputType, matched by its label against
    /// InputTypeChoices. The page's other controls (ranges, limits, lists) are made by the
    /// UiManager's templates from the layout.
    /// </summary>
    public class PR3114ParameterInputUi : UserControl, IDtmUiArea<PR3114ParameterInputViewModel>, IApplicationView
    {
        /// <summary>Low and high limit in mA of each current range code.</summary>
        public static readonly double[,] CURRENT_RANGES = { { 0.0, 20.0 }, { 4.0, 20.0 } };

        /// <summary>Low and high limit in V of each voltage range code (the order of the output page's ranges).</summary>
        public static readonly double[,] VOLTAGE_RANGES = { { 0.0, 1.0 }, { 0.2, 1.0 }, { 0.0, 5.0 }, { 1.0, 5.0 }, { 0.0, 10.0 }, { 2.0, 10.0 } };

        private PR3114ParameterInputViewModel _viewModel;
        private readonly List<TempSensorTypeViewModel> _inputTypes = new List<TempSensorTypeViewModel>();
        /// <summary>
        /// True while ShowSelectedInputType sets IsSelected flags, so
        /// HandleSensorTypePropertyChanged ignores the change events this causes instead of writing
        /// InputType back.
        /// </summary>
        private bool _updatingSelection;

        public PR3114ParameterInputUi()
        {
            InitializeComponent();
        }

        public PR3114ParameterInputViewModel ViewModelElement
        {
            get { return _viewModel; }
        }

        public void AttachViewModelElement(PR3114ParameterInputViewModel viewModelElement)
        {
            if (viewModelElement == null)
                throw new ArgumentNullException("viewModelElement");

            // Unhooks any earlier view model and disposes its controls first, so re-attaching
            // leaves no double subscriptions or stale controls.
            ReleaseViewModelElement();
            _viewModel = viewModelElement;
            _viewModel.InputTypeViewModel.PropertyChanged += HandleInputTypePropertyChanged;
            _viewModel.HelpContextId = Convert.ToString(Convert.ToInt32(MyDtmController.HELP_ID.HELP_ID_PARAMETER_IN));
            // Without a parent, building waits; OnParentChanged starts it once the page is placed.
            if (Parent != null)
                BuildControls();
        }

        public void ReleaseViewModelElement()
        {
            // Does nothing when no view model is attached, so calling it twice, e.g. from Dispose
            // after an explicit release, is harmless.
            if (_viewModel == null)
                return;

            _viewModel.InputTypeViewModel.PropertyChanged -= HandleInputTypePropertyChanged;
            // _inputTypes is the only record of these subscriptions, so they are removed before
            // the list is cleared.
            foreach (var inputType in _inputTypes)
                inputType.PropertyChanged -= HandleSensorTypePropertyChanged;
            _inputTypes.Clear();
            ClearControls(gbInputType);
            ClearControls(pnlParameters);
            _viewModel = null;
        }

        public int GetLabelWidth(int defaultWidth)
        {
            return defaultWidth;
        }

        public void SetTooltip(Control control, string caption)
        {
            toolTipController.SetToolTip(control, caption);
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // Both containers still empty means nothing was built for this view model yet, which
            // keeps a later parent change from adding the controls a second time.
            if (_viewModel != null && gbInputType.Controls.Count == 0 && pnlParameters.Controls.Count == 0)
                BuildControls();
        }

        private void BuildControls()
        {
            UiManager manager = UiManager.FindFor(this);
            // With no manager found, nothing is built and the containers stay empty, so a later
            // parent change tries again.
            if (manager == null)
                return;

            // Sub type and connection type models of each input type may also sit in Controls;
            // they are shown inside their TempSensorTypeControlUi, so they are collected here and
            // skipped below.
            var subModels = new HashSet<ControlViewModel>(_viewModel.Controls.OfType<TempSensorTypeViewModel>()
                .SelectMany(t => new ControlViewModel[] { t.SubTypeViewModel, t.ConnTypeViewModel }));
            // Y position of the next input type control in the group box. Example: two controls 40
            // high land at 20 and 64, top ends at 108, and the box becomes 118 high.
            int top = 20;
            foreach (ControlViewModel controlViewModel in _viewModel.Controls)
            {
                if (controlViewModel == _viewModel.InputTypeViewModel || subModels.Contains(controlViewModel))
                    continue;

                // Models the manager makes no control for come back null and are left off the
                // page.
                Control control = manager.CreateControl(controlViewModel);
                if (control == null)
                    continue;

                var fdtControl = control as FdtControl;
                if (fdtControl != null)
                    fdtControl.SetApplicationView(this);

                var sensorTypeControl = control as TempSensorTypeControlUi;
                if (sensorTypeControl != null)
                {
                    // Precondition: a TempSensorTypeControlUi is made only for a
                    // TempSensorTypeViewModel; for any other model this cast throws
                    // InvalidCastException.
                    var inputType = (TempSensorTypeViewModel)controlViewModel;
                    // Every sensor-type control shares the page's single InputType view model.
                    sensorTypeControl.AttachTypeViewModel(_viewModel.InputTypeViewModel);
                    sensorTypeControl.Location = new Point(10, top);
                    top += sensorTypeControl.Height + 4;
                    gbInputType.Controls.Add(sensorTypeControl);
                    // Recorded so ReleaseViewModelElement can unsubscribe this input type later.
                    inputType.PropertyChanged += HandleSensorTypePropertyChanged;
                    _inputTypes.Add(inputType);
                }
                else
                {
                    pnlParameters.Controls.Add(control);
                }
            }

            gbInputType.Height = top + 10;
            // A layout without input types hides the group box entirely.
            gbInputType.Visible = _inputTypes.Count > 0;
            // Sets the initial radio states from InputType's current value.
            ShowSelectedInputType();
        }

        private static void ClearControls(Control container)
        {
            // Copied to an array first, since removing from Controls while enumerating it would
            // change the collection under the loop.
            foreach (Control control in container.Controls.Cast<Control>().ToArray())
            {
                // Nested areas give up their view model before being disposed, which ends their
                // subscriptions.
                var area = control as IDtmUiArea;
                if (area != null)
                    area.ReleaseViewModelElement();
                container.Controls.Remove(control);
                control.Dispose();
            }
        }

        /// <summary>Selects the input type whose label is the chosen InputTypeChoices entry.</summary>
        private void ShowSelectedInputType()
        {
            int selected;
            // Value holds the index of the chosen entry in InputTypeChoices. Example: Value "1"
            // with choices [A, B, C] selects the type labelled B and clears the others.
            if (!int.TryParse(_viewModel.InputTypeViewModel.Value, out selected))
                selected = -1;

            // The finally block resets the guard even if an IsSelected handler throws, so later
            // user picks are not ignored.
            _updatingSelection = true;
            try
            {
                foreach (var inputType in _inputTypes)
                    inputType.IsSelected = _viewModel.InputTypeChoices.IndexOf(inputType.Label) == selected;
            }
            finally
            {
                _updatingSelection = false;
            }
        }

        private void HandleInputTypePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
                ShowSelectedInputType();
        }

        /// <summary>The user picked an input type: it becomes the view model's InputType.</summary>
        private void HandleSensorTypePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var inputType = (TempSensorTypeViewModel)sender;
            // Skips events this page caused itself, other properties and deselections, since an
            // unchecked radio button also raises IsSelected.
            if (_updatingSelection || e.PropertyName != TempSensorTypeViewModel.PropertyNames.IsSelected || !inputType.IsSelected)
                return;

            // The picked label becomes InputType; ShowSelectedInputType then derives every flag
            // again from InputType's Value, clearing the previously picked type.
            _viewModel.InputType = inputType.Label;
            ShowSelectedInputType();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unsubscribes from the view model before the components go, so no handler reaches
                // a disposed control.
                ReleaseViewModelElement();
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// pnlParameters is added before gbInputType so that the top-docked group box takes its
        /// strip first and the fill panel, which scrolls top-down without wrapping, gets the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTipController = new ToolTip(this.components);
            this.gbInputType = new GroupBox();
            this.pnlParameters = new FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // gbInputType
            // 
            this.gbInputType.Dock = DockStyle.Top;
            this.gbInputType.Name = "gbInputType";
            this.gbInputType.Size = new Size(600, 150);
            this.gbInputType.TabIndex = 0;
            this.gbInputType.TabStop = false;
            // 
            // pnlParameters
            // 
            this.pnlParameters.AutoScroll = true;
            this.pnlParameters.Dock = DockStyle.Fill;
            this.pnlParameters.FlowDirection = FlowDirection.TopDown;
            this.pnlParameters.Name = "pnlParameters";
            this.pnlParameters.TabIndex = 1;
            this.pnlParameters.WrapContents = false;
            // 
            // PR3114ParameterInputUi
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pnlParameters);
            this.Controls.Add(this.gbInputType);
            this.Name = "PR3114ParameterInputUi";
            this.Size = new Size(600, 480);
            this.ResumeLayout(false);
        }

        private IContainer components;
        private ToolTip toolTipController;
        private GroupBox gbInputType;
        private FlowLayoutPanel pnlParameters;
    }
}
