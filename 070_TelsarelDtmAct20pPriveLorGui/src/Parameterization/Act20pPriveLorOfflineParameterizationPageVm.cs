/*
 * Backs an offline parameterization page and keeps two bindable properties in step with two of its
 * controls. After the base class builds the controls in ControlData, CustomInitialize hooks one
 * handler to both the "SensorType" combo box and the "ThreeWireSensing" check box. Each of their
 * property changes copies both current values into SelectedInputValue and ThreeWireSensingValue.
 * The page reloads its control data from the data source once it has loaded. It also changes how
 * controls are built: a fixed set of parameter ids gets device-only text boxes, and UShort or
 * Float array parameters get collection controls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.Gui.Controls;
using Telsarel.Dtm.Common.Gui.PresentationModel;
using Telsarel.Dtm.Common.Gui.UiFunctions;
using Telsarel.Dtm.Common.Gui.UiFunctions.ParameterizeUi;
using SydaRio.DtmManager.Gui.ViewModel;
using System.ComponentModel;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Act20pPriveLor.Gui.ViewModel;

namespace Telsarel.Dtm.Act20pPriveLor.Gui.Parameterization
{
    class Act20pPriveLorOfflineParameterizationPageVm : ParameterizationPageVm
    {
        /// <summary>
        /// Mirrors the combo box's selected value, and is set to 49 when the combo box has no
        /// selection; it starts at 0 until the first change event.
        /// </summary>
        private int _selectedInputValue;
        /// <summary>
        /// Mirrors the check box value; it only changes when one of the two watched controls raises
        /// a property change.
        /// </summary>
        private bool _threewireSensingValue;
        private bool _bInitializing;

        public Act20pPriveLorOfflineParameterizationPageVm(IEnumerable<ParameterDefinition> parameterModel, ScreenDefinition screenDefinition, DataSource dataSource, DataTemplateSelector templateSelector, IScreenModelToViewModelMapping screenModelToViewModelMapping, DataTemplateSelector readOnlyDataTemplateSelector)
            : base(parameterModel, screenDefinition, dataSource, templateSelector, screenModelToViewModelMapping, readOnlyDataTemplateSelector)
        {
            Initializing = false;
        }

        public int SelectedInputValue
        {
            get { return _selectedInputValue; }
            set
            {
                _selectedInputValue = value;
                InvokePropertyChanged("SelectedInputValue");
            }
        }

        public bool ThreeWireSensingValue
        {
            get { return _threewireSensingValue; }
            set
            {
                _threewireSensingValue = value;
                InvokePropertyChanged("ThreeWireSensingValue");
            }
        }

        /// <summary>
        /// Raises a change notification on every set, even when the value is the same; the
        /// constructor starts it at false.
        /// </summary>
        public bool Initializing
        {
            get { return _bInitializing; }
            set { _bInitializing = value; InvokePropertyChanged("Initializing"); }
        }
        
        /// <summary>
        /// The base call runs first, and the handlers are attached after it. AttachEventHandler
        /// uses First, which throws InvalidOperationException if either control id is missing from
        /// ControlData.
        /// </summary>
        protected override void CustomInitialize()
        {
            base.CustomInitialize();

            AttachEventHandler();
        }

        /// <summary>
        /// Both controls share this handler, and it ignores which property changed. Any
        /// notification from either control re-reads both values, so the two mirrors always hold
        /// the current pair. For example, ticking the check box with no sensor selected sets
        /// ThreeWireSensingValue true and SelectedInputValue 49.
        /// </summary>
        private void SensorTypeControlViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
          

            // The `as` cast gives null if the control is of a different type, and reading Value
            // then throws a NullReferenceException.
            var threeWireSensingViewModel = ControlData.First(def => def.Id == "ThreeWireSensing") as CheckBoxControlViewModel;
            ThreeWireSensingValue = threeWireSensingViewModel.Value;

            var sensorTypeViewModel = ControlData.First(def => def.Id == "SensorType") as ComboBoxControlViewModel;
            // A null SelectedValue means nothing is selected; the fixed value 49 is used in that
            // case.
            if (sensorTypeViewModel.SelectedValue != null)
                SelectedInputValue = sensorTypeViewModel.SelectedValue.Value;
            else
                SelectedInputValue = 49;


        }

        private void AttachEventHandler()
        {
            var sensorTypeViewModel = ControlData.First(def => def.Id == "SensorType") as ComboBoxControlViewModel;
            var threeWireSensingViewModel = ControlData.First(def => def.Id == "ThreeWireSensing") as CheckBoxControlViewModel;

            // The same handler goes on both controls, so one mirror update covers changes from
            // either control.
            sensorTypeViewModel.PropertyChanged += SensorTypeControlViewModelPropertyChanged;
            threeWireSensingViewModel.PropertyChanged += SensorTypeControlViewModelPropertyChanged;
        }


        // refresh the data once the page has been loaded
        public override void PageControlLoaded()
        {
            base.PageControlLoaded();
            // Uses the base class's _dataSource field, which holds the DataSource given to the
            // constructor.
            RefreshControlData(_dataSource);
        }

        // Identify text boxes that should be transformed into a new control: device only text box
        protected override ControlViewModel CreateTextBoxControlViewModel(string parameterId, TextBoxType textBoxType)
        {
            // Matching is an exact, case-sensitive comparison against the ids listed in
            // IsDeviceOnlyParameter; every other id gets an ordinary text box.
            if (IsDeviceOnlyParameter(parameterId))
                return new DeviceOnlyTextBoxControlViewModel(parameterId, textBoxType);
            else
                return new TextBoxControlViewModel(parameterId, textBoxType);; 
        }

        /// <summary>
        /// Only UShortArray and FloatArray parameters are diverted here. The array type picks the
        /// collection's element type, and every other parameter type falls through to the base
        /// factory.
        /// </summary>
        protected override ControlViewModel CreateControlViewModel(ParameterDefinition parameterDefinition)
        {
            if (parameterDefinition.ParameterType == ParameterType.UShortArray)
            {
                return new CollectionControlViewModel(parameterDefinition.Id, CollectionType.UShort);
            }
            if (parameterDefinition.ParameterType == ParameterType.FloatArray)
            {
                return new CollectionControlViewModel(parameterDefinition.Id, CollectionType.Float);
            }


            return base.CreateControlViewModel(parameterDefinition);
        }




        /// <summary>
        /// These seven ids are the only ones shown as device-only text boxes; any other id,
        /// including one that differs only in case, returns false.
        /// </summary>
        private static bool IsDeviceOnlyParameter(string parameterId)
        {
            switch (parameterId)
            {
                case "HardwareRevision":
                case "SoftwareRevision":
                case "ConfiguredBy":
                case "Initials":
                case "LastConfigDate":
                case "SerialNumber":
                case "UnitType":
                    return true;
                default:
                    return false;
            }
        }
    }
}
