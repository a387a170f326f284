namespace Telsarel.Dtm.Common.Gui.UiFunctions.CompareUi
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;

    using Fdt;
    using Cynorix.Dtm;
    using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
    using SydaRio.DtmManager.ParameterExposure;
    using Telsarel.Dtm.Common.BusinessLogic.Messages;
    using Telsarel.Dtm.Common.Gui.Controls;
    using Telsarel.Dtm.Common.Resources;

    /// <summary>
    /// Provides the ViewModel for a comparing UI.
    /// </summary>
    public class CompareUiViewModel : DtmModalUiViewModel
    {
        /// <summary>
        /// Determines if the current view is busy and the GUI elements should be disabled.
        /// </summary>
        private bool _isBusy;

        /// <summary>
        /// Determines if the detail list is visible. 
        /// </summary>
        private bool _isDetailVisible;

        /// <summary>
        /// Is true if the current instance data set is different from the reference one.
        /// </summary>
        private bool _isDifferent;

        /// <summary>
        /// Set to true during initialization.
        /// </summary>
        private bool _isInitializing;

        /// <summary>
        /// Determines if the current dataset is writable.
        /// </summary>
        private bool _isWritable;

        /// <summary>
        ///  The private backing field.
        /// </summary>
        private readonly ErrorControlVm _errorControlVm;

        /// <summary>
        /// The private backing field.
        /// </summary>
        private bool _isInErrorState;

        /// <summary>
        /// Initializes a new instance of the <see cref="CompareUiViewModel"/> class.
        /// </summary>
        public CompareUiViewModel()
        {
            // The error flag starts cleared, so the first response without an error raises no
            // change notification for IsInErrorState.
            _isInErrorState = false;
            _errorControlVm = new ErrorControlVm();
            ToggleDetailsCommand = new MyCommand(
                o =>
                {
                    ToggleDetails();
                },
                () => true);

            CloseDialogCommand = new MyCommand(
                o =>
                {
                    CloseDialog();
                },
                () => true);
            LoadFromDeviceCommand = new MyCommand(
                o =>
                {
                    LoadDataFromDevice();
                },
                () => true);
            SaveToDeviceCommand = new MyCommand(
                o =>
                {
                    SaveDataToDevice();
                },
                () => true);

            // The collection is created once and only cleared and refilled later, so bindings to
            // it stay attached across reloads.
            DatasetComparisons = new ObservableCollection<DatasetComparison>();
        }

        /// <summary>
        /// Initializes this instance with the specified user interface function component.
        /// </summary>
        /// <param name="userInterfaceFunctionComponent">The user interface function component.</param>
        public void Initialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent)
        {
            // IsInitializing is raised before the comparison request goes out and is cleared only
            // when the first comparison result arrives.
            IsInitializing = true;
            base.Initialize(userInterfaceFunctionComponent);

            // Only the Maintenance user level may write; every other level leaves IsWritable
            // false.
            IsWritable = UserInterfaceFunctionComponent.GetUserInfo().Level == Fdt.UserInfo.UserLevel.Maintenance;
            // The first comparison is requested as soon as the component is known, so the dialog
            // fills itself without a user action.
            LoadData();
        }

        /// <summary>
        ///  Toggles the details visibility.
        /// </summary>
        private void ToggleDetails()
        {
            // Toggle the details
            IsDetailVisible = !IsDetailVisible;
        }

        /// <summary>
        ///  Closes the dialog containing this instance.
        /// </summary>
        private void CloseDialog()
        {
            SendCloseRequest();
        }

        /// <summary>
        /// Retrieves data from the device; does not update the form.
        /// </summary>
        private void LoadDataFromDevice()
        {
            // Busy stays set until a sync response triggers a new comparison, or until an error
            // response clears it.
            IsBusy = true;

            // Send SyncDtmAndDeviceData from device to instance data set
            SendRequestMessages(new FdtList<DtmRequestMessage>(
                new SyncDtmAndDeviceDataRequest(InvokeId, DataSource.Device)));
        }

        /// <summary>
        /// Saves data to the device; does not replace data set.
        /// </summary>
        private void SaveDataToDevice()
        {
            // Same flow as loading, but with the DTM as the data source, so the stored set is
            // written to the device.
            IsBusy = true;

            // Send SyncDtmAndDeviceData from instance data set to device
            SendRequestMessages(new FdtList<DtmRequestMessage>(
                new SyncDtmAndDeviceDataRequest(InvokeId, DataSource.Dtm)));
        }

        /// <summary>
        /// Loads the data.
        /// </summary>
        private async void LoadData()
        {
            // Busy is cleared only in ProcessMessages, when the comparison result or an error
            // arrives.
            IsBusy = true;
            // The request is sent on a worker thread so the UI thread is not blocked while it is
            // dispatched.
            await Task.Run(() => SendRequestMessages(new FdtList<DtmRequestMessage>(
                new GetDeviceDataComparisonResultRequest(InvokeId))));
        }

        /// <summary>
        /// Method should be overridden if the gui must translate labels of parameter label collections 
        /// (most likely the DriverIconLabels)
        /// </summary>
        protected override void CreateResourceTranslators()
        {
            // nothing to do 
        }

        /// <summary>
        /// Processes comparison results, synchronization responses and error responses.
        /// </summary>
        /// <param name="dtmResponseMessage">The DTM response message.</param>
        protected override void ProcessMessages(DtmResponseMessage dtmResponseMessage)
        {
            // Error data defaults to not in error, so any message other than an ErrorResponse
            // clears a shown error state.
            var errorData = new ErrorData { IsInError = false };
            if (dtmResponseMessage is GetDeviceDataComparisonResultResponse)
            {
                // Update datasetcomparison collection
                DatasetComparisons.Clear();
                var response = dtmResponseMessage as GetDeviceDataComparisonResultResponse;
                foreach (var comparisonDetailse in response.DeviceDataComparisonResult.Details)
                {
                    // Labels are split on " -> ", e.g. "Setup -> Output -> Range" gives ["Setup",
                    // "Output", "Range"]; a label that itself holds '|' is split there as well.
                    var labels = comparisonDetailse.Label.Replace(" -> ", "|").Split('|').ToList();

                    // First label could refer to group an so on
                    var groupLabel = UserInterfaceLabels.CompareUi_Detail_Group_Others_Text;
                    // Only a label with at least two parts gets a group; a single part stays the
                    // label and goes into the "others" group.
                    if (labels.Count > 1)
                    {
                        // The first part becomes the group and the rest are joined back, e.g.
                        // group "Setup" with label "Output -> Range".
                        groupLabel = labels.First();
                        labels.RemoveAt(0);
                    }

                    DatasetComparisons.Add(new DatasetComparison
                    {
                        GroupLabel = groupLabel,
                        Label = string.Join(" -> ", labels),
                        Descriptor = comparisonDetailse.Descriptor,
                        ValueInInstanceDataSet = comparisonDetailse.ValueInInstanceDataSet,
                        ValueInReference = comparisonDetailse.ValueInReference,
                    });
                }

                if (IsInitializing)
                {
                    IsInitializing = false;
                }

                // Find difference indicator
                IsDifferent = response.DeviceDataComparisonResult.IsDifferent;

                // Busy is cleared only after the list and IsDifferent are updated, so the UI never
                // enables itself over stale data.
                IsBusy = false;
            }

            // After a sync in either direction, the comparison is fetched again, since the stored
            // set or the device may have changed.
            if (dtmResponseMessage is SyncDtmAndDeviceDataResponse)
            {
                // Update screen with potentially new data
                LoadData();
            }

            // Any error response ends the busy state, whichever request caused it.
            if (dtmResponseMessage is SydaRio.DtmManager.DtmUiMessages.ErrorResponse)
            {
                // Show the error
                var errorResponse = dtmResponseMessage as SydaRio.DtmManager.DtmUiMessages.ErrorResponse;
                errorData.ErrorDescription = errorResponse.ErrorDescription;
                errorData.IsInError = true;

                if (errorData.IsInError)
                {
                    errorData.ErrorHeading = "Error";
                    // The check matches English text inside the error description; any other
                    // description is shown as a connection problem.
                    if (errorData.ErrorDescription.Contains("Not all parameters valid"))
                    {
                        errorData.ErrorImagePath =
                            new Uri(
                                "pack://application:,,,/Telsarel.Dtm.Common.TorteVo;component/Resources/Images/FdtIcons/device failure.ico");
                        errorData.ErrorDescription =
                            InstructionAndOtherMessages.ErrorMessage_InvalidParameters;
                    }
                    else
                    {
                        errorData.ErrorImagePath =
                            new Uri(
                                "pack://application:,,,/Telsarel.Dtm.Common.TorteVo;component/Resources/Images/FdtIcons/DisconnectedDisturbed.ico");
                        errorData.ErrorDescription =
                            InstructionAndOtherMessages.ErrorMessage_ConnectionIssues;
                    }
                }

                IsBusy = false;
            }

            // The base class handles the message after the local handling, for every message type.
            base.ProcessMessages(dtmResponseMessage);

            // This runs for every message, so a successful response after an error clears the
            // error state.
            UpdateErrorState(errorData);
        }

        /// <summary>
        /// Signals whether the current instance is in error state or not
        /// </summary>
        public bool IsInErrorState
        {
            get
            {
                return _isInErrorState;
            }
        }

        /// <summary>
        /// Updates the error state.
        /// If error data is in error, HandleErrorData is called.
        /// If error data is not in error, no error is visible within the control
        /// </summary>
        /// <param name="errorData">Container indicating possible error state.</param>
        public void UpdateErrorState(ErrorData errorData)
        {
            // Error data is pushed to the error control on every error, even when the flag is
            // unchanged, so a new description still replaces the old one.
            if (errorData.IsInError)
            {
                HandleErrorData(errorData);
            }
            // If the error state is unchanged,
            // return without any action
            if (_isInErrorState == errorData.IsInError)
            {
                return;
            }

            // Set the property and fire an invokePropertyChanged statement
            SetProperty(ref _isInErrorState, errorData.IsInError, nameof(IsInErrorState));
        }

        /// <summary>
        /// Gets the ViewModel for the error control.
        /// </summary>
        public ErrorControlVm ErrorControlVm
        {
            get
            {
                return _errorControlVm;
            }
        }

        /// <summary>
        /// Performs the actions necessary to show a control with an error.
        /// </summary>
        /// <param name="errorData">Container indicating error state.</param>
        public void HandleErrorData(ErrorData errorData)
        {
            // Update the view model
            _errorControlVm.UpdateData(errorData);
        }

        /// <summary>
        /// Gets the toggle details command.
        /// </summary>
        public ICommand ToggleDetailsCommand { get; private set; }

        /// <summary>
        /// Gets or sets the close dialog command.
        /// </summary>
        public ICommand CloseDialogCommand { get; set; }

        /// <summary>
        /// Gets or sets the load from device command.
        /// </summary>
        public ICommand LoadFromDeviceCommand { get; set; }

        /// <summary>
        /// Gets or sets the save to device command.
        /// </summary>
        public ICommand SaveToDeviceCommand { get; set; }

        /// <summary>
        /// Gets the detailed comparison information.
        /// </summary>
        public ObservableCollection<DatasetComparison> DatasetComparisons { get; }

        /// <summary>
        /// Gets a value indicating whether this view is busy.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }

            private set
            {
                // Setters return early on an equal value, so PropertyChanged fires only on real
                // changes; the same holds for the properties below.
                if (_isBusy == value)
                {
                    return;
                }

                _isBusy = value;
                InvokePropertyChanged();
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current instance data set is different from the reference one.
        /// </summary>
        public bool IsDifferent
        {
            get
            {
                return _isDifferent;
            }

            private set
            {
                if (_isDifferent == value)
                {
                    return;
                }

                _isDifferent = value;
                InvokePropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether detailed information should be shown.
        /// </summary>
        public bool IsDetailVisible
        {
            get
            {
                return _isDetailVisible;
            }

            set
            {
                if (_isDetailVisible == value)
                {
                    return;
                }

                _isDetailVisible = value;
                InvokePropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is initializing.
        /// </summary>
        public bool IsInitializing
        {
            get
            {
                return _isInitializing;
            }
            set
            {
                if (_isInitializing == value)
                {
                    return;
                }

                _isInitializing = value;
                InvokePropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this dataset is writable.
        /// </summary>
        public bool IsWritable
        {
            get
            {
                return _isWritable;
            }

            set
            {
                if (_isWritable == value)
                {
                    return;
                }

                _isWritable = value;
                InvokePropertyChanged();
            }
        }
    }
}
