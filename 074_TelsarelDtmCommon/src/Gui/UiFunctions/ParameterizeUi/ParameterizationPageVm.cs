namespace Telsarel.Dtm.Common.Gui.UiFunctions.ParameterizeUi
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Controls;
    using SydaRio.DtmManager;
    using SydaRio.DtmManager.Gui.ViewModel;
    using SydaRio.DtmManager.ParameterExposure;
    using Telsarel.Dtm.Common.BusinessLogic.Model;
    using Telsarel.Dtm.Common.Gui.Controls;
    using Telsarel.Dtm.Common.Gui.PresentationModel;

    /// <summary>
    /// This class is the Entry Point for the MVVM Framework for a Parameterization page
    /// </summary>
    public class ParameterizationPageVm : SydaRio.DtmManager.Gui.ViewModel.PageViewModel
    {
       
        #region member

        /// <summary>
        /// Indicates the data access
        /// </summary>
        protected readonly DataSource _dataSource;

        /// <summary>
        /// The view model to ScreenModel mapping
        /// </summary>
        private readonly IScreenModelToViewModelMapping _screenModelToViewModelMapping;

        /// <summary>
        /// The parameter mode
        /// </summary>
        private readonly IEnumerable<ParameterDefinition> _parameterModel;

        /// <summary>
        /// The read only data template selector
        /// </summary>
        private readonly DataTemplateSelector _readOnlyDataTemplateSelector;

        /// <summary>
        /// the parameterization template selector
        /// </summary>
        private readonly DataTemplateSelector _templateSelector;

        /// <summary>
        /// the parameterization model
        /// </summary>
        private readonly ScreenDefinition _screenDefinition;


        /// <summary>
        /// indicates is in edit mode
        /// </summary>
        private bool _isInEditMode;

        #endregion

        #region Ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterizationPageVm" /> class.
        /// </summary>
        /// <param name="parameterModel">The parameter model.</param>
        /// <param name="screenDefinition">The screen definition.</param>
        /// <param name="dataSource">The data source.</param>
        /// <param name="templateSelector">The template selector.</param>
        /// <param name="screenModelToViewModelMapping">the screen model to view model mapping</param>
        /// <param name="readOnlytemplateSelector">the read only template selector.</param>
        public ParameterizationPageVm(IEnumerable<ParameterDefinition> parameterModel, 
        ScreenDefinition screenDefinition, DataSource dataSource, DataTemplateSelector templateSelector, 
        IScreenModelToViewModelMapping screenModelToViewModelMapping, DataTemplateSelector readOnlytemplateSelector)
        {
            // The parameter model is searched by id for every screen entry, so it must contain
            // every id the screen definition refers to.
            _parameterModel = parameterModel;
            _screenDefinition = screenDefinition;
            _dataSource = dataSource;
            _templateSelector = templateSelector;
            _screenModelToViewModelMapping = screenModelToViewModelMapping;
            _readOnlyDataTemplateSelector = readOnlytemplateSelector;
            // Pages start enabled; the owning function view model disables the page only for the
            // duration of an apply.
            SetIsEnabled(true);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the View Models to process in the view
        /// </summary>
        public ObservableCollection<object> Parameters { get; private set; }

        /// <summary>
        /// Gets the template selector.
        /// </summary>
        public DataTemplateSelector TemplateSelector
        {
            get
            {
                return _templateSelector;
            }
        }

        /// <summary>
        /// Gets the read only data template selector.
        /// </summary>
        public DataTemplateSelector ReadOnlyDataTemplateSelector
        {
            get
            {
                return _readOnlyDataTemplateSelector;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is in edit mode.
        /// </summary>
        public bool IsInEditMode
        {
            get
            {
                return _isInEditMode;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is enabled.
        /// </summary>
        public bool IsEnabled { get; private set; }
        #endregion

        #region Methods

        /// <summary>
        /// Sets the edit mode.
        /// </summary>
        /// <param name="isInEditMode">if set to <c>true</c> [is in edit mode].</param>
        public void SetEditMode(bool isInEditMode)
        {
            // SetProperty raises IsInEditMode only when the value actually changes, so repeated
            // calls with the same value notify nothing.
            SetProperty(ref _isInEditMode, isInEditMode, "IsInEditMode");
        }

        /// <summary>
        /// Sets the is enabled state of the page view. This may disable the observe mode.
        /// </summary>
        /// <param name="isEnabled">if set to <c>true</c> [is enabled].</param>
        public void SetIsEnabled(bool isEnabled)
        {
            // The setter is private and has no change check, so this always raises IsEnabled even
            // when the value is unchanged.
            IsEnabled = isEnabled;
            InvokePropertyChanged("IsEnabled");
        }

        /// <summary>
        /// Initialize the page view model with custom code. This is called after paramter models, 
        /// control models and the view tree were initialized. Default implementation is empty.
        /// </summary>
        protected override void CustomInitialize()
        {
            // Runs after parameter models, control models and the view tree exist, so the summary
            // state is computed over the complete page.
            RefreshPageSummaryState();
        }

        /// <summary>
        /// Processes the parameter model. Creates the list of view models based on parameter model.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">if parameter type is not allowed in parameterization screen</exception>
        protected override void CreateControlData()
        {
            // Control view models are added in the order the screen definition lists its parameter
            // ids.
            foreach (string parameterId in _screenDefinition.GetContainedParameterIds())
            {
                // First throws InvalidOperationException when no definition has this id; a
                // duplicate id yields the first match only.
                ParameterDefinition parameterDefinition = _parameterModel.First(definition => definition.Id == parameterId);
                ControlViewModel controlViewModel = CreateControlViewModel(parameterDefinition);
                this.ControlData.Add(controlViewModel);
            }

            // The tree is built after all controls are in ControlData, because the mapping
            // resolves controls through GetControlById.
            Parameters = CreateViewModelTree();
        }

        /// <summary>
        /// Creates the text box control view model.
        /// </summary>
        /// <param name="parameterId">The parameter id.</param>
        /// <param name="textBoxType">Type of the text box.</param>
        /// <returns>text box control view model.</returns>
        protected virtual ControlViewModel CreateTextBoxControlViewModel(string parameterId, TextBoxType textBoxType)
        {
            return (_screenModelToViewModelMapping as DefaultScreenModelToViewModelMapping)?.CreateTextBoxControlViewModel(parameterId, textBoxType)
                ?? new TextBoxControlViewModel(parameterId, textBoxType);
        }

        /// <summary>
        /// Creates the enumeration control view model.
        /// Depending on the parameter definition a combo box control view model or a grouped combo box contrl ciew model
        /// will be created
        /// </summary>
        /// <param name="parameterDefinition">The parameter definition.</param>
        /// <returns>the specific control view model</returns>
        protected virtual ControlViewModel CreateEnumerationControlViewModel(ParameterDefinition parameterDefinition)
        {
            // The cast throws InvalidCastException if an Enumeration parameter is not backed by an
            // EnumParameterDefinition.
            EnumParameterDefinition enumParameterDefinition = (EnumParameterDefinition)parameterDefinition;

            // Grouped enumerations need the grouped combo box; plain ones use the ordinary combo
            // box.
            if (!enumParameterDefinition.ContainsGroups)
            {
                return new ComboBoxControlViewModel(parameterDefinition.Id);
            }

            return new GroupedComboBoxControlViewModel(parameterDefinition.Id);
        }

        /// <summary>
        /// Creates the control data for the specific parameter type.
        /// </summary>
        /// <param name="parameterDefinition">The parameter definition.</param>
        /// <returns>the specific control data</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// </exception>
        protected virtual ControlViewModel CreateControlViewModel(ParameterDefinition parameterDefinition)
        {
            // Every numeric, text, time and binary type is edited in a text box whose TextBoxType
            // selects the parsing; only Enumeration and Bool get dedicated controls.
            switch (parameterDefinition.ParameterType)
            {
                case ParameterType.Enumeration:
                    return CreateEnumerationControlViewModel(parameterDefinition);
                case ParameterType.Bool:
                    return new CheckBoxControlViewModel(parameterDefinition.Id);
                case ParameterType.Int:
                    return CreateTextBoxControlViewModel(parameterDefinition.Id, TextBoxType.Integer);
                case ParameterType.UInt:
                    return CreateTextBoxControlViewModel(parameterDefinition.Id, TextBoxType.UInt32);
                case ParameterType.ULong:
                    return CreateTextBoxControlViewModel(parameterDefinition.Id, TextBoxType.UInt64);
                case ParameterType.Long:
                    return CreateTextBoxControlViewModel(parameterDefinition.Id, TextBoxType.Long);
                case ParameterType.String:
                    return CreateTextBoxControlViewModel(parameterDefinition.Id, TextBoxType.Text);
                case ParameterType.DateTime:
                    return CreateTextBoxControlViewModel(parameterDefinition.Id, TextBoxType.DateTime);
                case ParameterType.TimeSpan:
                    return CreateTextBoxControlViewModel(parameterDefinition.Id, TextBoxType.TimeSpan);
                case ParameterType.Byte:
                    return CreateTextBoxControlViewModel(parameterDefinition.Id, TextBoxType.Byte);
                case ParameterType.BinaryBitArray:
                    return CreateTextBoxControlViewModel(parameterDefinition.Id, TextBoxType.BitArray);
                case ParameterType.BinaryByteArray:
                    return CreateTextBoxControlViewModel(parameterDefinition.Id, TextBoxType.ByteArray);
                case ParameterType.Float:
                    return CreateTextBoxControlViewModel(parameterDefinition.Id, TextBoxType.Float);
                case ParameterType.Double:
                    return CreateTextBoxControlViewModel(parameterDefinition.Id, TextBoxType.Double);
                default:
                    // Any parameter type not listed here aborts page creation rather than being
                    // skipped.
                    throw new ArgumentOutOfRangeException("parameterDefinition", "The specified Parameter Type is not implemented.");
            }
        }

        /// <summary>
        /// Creates the model to view model mapping of a view.
        /// </summary>
        /// <returns>the view model tree</returns>
        protected virtual ObservableCollection<object> CreateViewModelTree()
        {
            // Each top-level screen item is mapped with the page's editable template selector and
            // a fixed value of 2 passed to the mapping; the read-only selector is not used here.
            return new ObservableCollection<object>(_screenDefinition.Children.Select(item =>_screenModelToViewModelMapping.ScreenItemToViewModel(DtmUiViewModel.UserInterfaceFunctionComponent,item,
                                                                        GetControlById<ControlViewModel>,TemplateSelector,_screenModelToViewModelMapping,2)).ToList());
        }

        #endregion
    }
}
