/*
 * Backs a modal dialog that shows a device data comparison and lets the user sync in either
 * direction. Initialize sets the write permission from the user level, subscribes to DTM events
 * and requests the comparison result. ProcessMessages turns that result into grouped
 * DatasetComparison rows and requests it again after a sync response. It also routes errors to
 * ErrorControlVm. Each request sets IsBusy, and it is cleared by a comparison result or by an
 * error.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Fdt;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.Comparison;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Fdt;
using static Fdt.UserInfo;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Gui.ViewModel;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.Gui.Controls;
using Telsarel.Dtm.Common.Resources;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using DataSource = SydaRio.DtmManager.ParameterExposure.DataSource;

namespace Telsarel.Dtm.Common.Gui.UiFunctions.CompareUi
{
    public class CompareUiViewModel : DtmModalUiViewModel
    {
        private bool _isBusy;
        private bool _isDetailVisible;
        private bool _isDifferent;
        private bool _isInitializing;
        private bool _isWritable;
        /// <summary>
        /// Created once and exposed through ErrorControlVm; UpdateErrorState pushes new data into
        /// this same instance rather than replacing it.
        /// </summary>
        private readonly ErrorControlVm _errorControlVm;
        private bool _isInErrorState;

        /// <summary>
        /// DatasetComparisons has only a getter, so it is assigned here. ProcessMessages clears and
        /// refills this one collection instance, which the view stays bound to.
        /// </summary>
        public CompareUiViewModel()
        {
            _isInErrorState = false;
            _errorControlVm = new ErrorControlVm();
            ToggleDetailsCommand = new Command(
               _ =>
               {
                   ToggleDetails();
               });
            CloseDialogCommand = new Command(
               _ =>
               {
                   CloseDialog();
               });

            LoadFromDeviceCommand = new Command(_ =>
                {
                    LoadDataFromDevice();
                });
            SaveToDeviceCommand = new Command(_ =>
            {
                SaveDataToDevice();
            });
            DatasetComparisons = new ObservableCollection<DatasetComparison>();
        }

        public override void Initialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent)
        {
            // Set before the base call, so the flag is already true while the first comparison
            // result is still pending. ProcessMessages clears it when that result arrives.
            IsInitializing = true;
            base.Initialize(userInterfaceFunctionComponent);
            // Only the Maintenance user level makes the dialog writable. Every other level leaves
            // IsWritable false.
            IsWritable = UserInterfaceFunctionComponent.GetUserInfo().Level == UserLevel.Maintenance;
            // DTM events arrive through HandleDtmSpecificEvent; only error condition events are
            // acted on there.
            UserInterfaceFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured += HandleDtmSpecificEvent;
            LoadData();
        }


        private void ToggleDetails()
        {
            IsDetailVisible = !IsDetailVisible;
        }

        private void CloseDialog()
        {
            SendCloseRequest();
        }

        /// <summary>
        /// The two sync requests differ only in DataSource: DeviceOrFdt here, Dtm in
        /// SaveDataToDevice. Neither method clears IsBusy itself; the sync response starts
        /// LoadData, and its result clears it.
        /// </summary>
        private void LoadDataFromDevice()
        {
            IsBusy = true;
            SendRequestMessages(new FdtList<DtmRequestMessage>(new SyncDtmAndDeviceDataRequest(InvokeId, DataSource.DeviceOrFdt))
            );
        }

        private void SaveDataToDevice()
        {
            IsBusy = true;
            SendRequestMessages(new FdtList<DtmRequestMessage>(new SyncDtmAndDeviceDataRequest(InvokeId, DataSource.Dtm))
            );
        }


        /// <summary>
        /// The request is sent on a thread-pool thread, so the method returns before any response
        /// exists. The comparison result comes back through ProcessMessages, which clears IsBusy.
        /// </summary>
        private async void LoadData()
        {
            IsBusy = true;
            await Task.Run(() =>
                    SendRequestMessages(new FdtList<DtmRequestMessage>(
                        new GetDeviceDataComparisonResultRequest(InvokeId)))
                );
        }

        protected override void CreateResourceTranslators()
        {
        }

        /// <summary>
        /// The three type checks are independent, and every message, handled or not, is then passed
        /// on to the base implementation.
        /// </summary>
        protected override void ProcessMessages(DtmResponseMessage dtmResponseMessage)
        {
            if (dtmResponseMessage is GetDeviceDataComparisonResultResponse)
            {
                // Clearing first makes each result replace the rows, so repeated loads after syncs
                // never accumulate duplicates.
                DatasetComparisons.Clear();
                var datasetResponse = dtmResponseMessage as GetDeviceDataComparisonResultResponse;

                foreach (ComparisonDetails detail in datasetResponse.DeviceDataComparisonResult.Details)
                {
                    // Detail labels use " -> " as a path separator. For example, "Setup -> Output
                    // -> Unit" becomes group "Setup" with label "Output -> Unit". A single-segment
                    // label stays whole under the "others" group text. A literal '|' in a label
                    // also splits it.
                    var pathParts = detail.Label.Replace(@" -> ", "|")
                                          .Split(new[] { '|' })
                                          .ToList();

                    string groupName = UserMessages.CompareUi_Detail_Group_Others_Text;
                    if (pathParts.Count > 1)
                    {
                        groupName = pathParts.First();
                        pathParts.RemoveAt(0);

                    }
                    DatasetComparisons.Add(
                        new DatasetComparison
                        {
                            GroupLabel = groupName,
                            Label = String.Join(@" -> ", pathParts),
                            Descriptor = detail.Descriptor,
                            ValueInInstanceDataSet = detail.ValueInInstanceDataSet,
                            ValueInReference = detail.ValueInReference,
                        });
                }

                // Only the first result changes this flag; later reloads after a sync find it
                // already false.
                if (IsInitializing)
                {
                    IsInitializing = false;
                }
                IsDifferent = datasetResponse.DeviceDataComparisonResult.IsDifferent;

                IsBusy = false;
            }

            if (dtmResponseMessage is SyncDtmAndDeviceDataResponse)
            {
                // After either sync, the comparison is requested again so the rows and IsDifferent
                // reflect the synced data. IsBusy stays true until that new result arrives.
                LoadData();
            }

            if (dtmResponseMessage is ErrorResponse)
            {
                var errorResponse = dtmResponseMessage as ErrorResponse;
                // An error response always counts as an error. Its raw description is only used by
                // UpdateErrorState to choose which localized message replaces it.
                UpdateErrorState(new ErrorData { ErrorDescription = errorResponse.ErrorDescription, IsInError = true });
                IsBusy = false;
            }
            base.ProcessMessages(dtmResponseMessage);
        }

        /// <summary>
        /// Only ErrorConditionEventMessage entries are handled. Each one updates the error state
        /// and clears IsBusy, so when a list holds several, the last one decides the final state.
        /// </summary>
        private void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventmessages)
        {
            foreach (DtmEventMessage msg in eventmessages)
            {
                if (msg is ErrorConditionEventMessage)
                {
                    var errorMsg = (ErrorConditionEventMessage)(object)msg;
                    UpdateErrorData(errorMsg);
                    IsBusy = false;
                }
            }
        }

        private void UpdateErrorData(ErrorConditionEventMessage msg)
        {
            // The event's own flag is passed through, so an event reporting no error turns
            // IsInErrorState off.
            UpdateErrorState(new ErrorData { ErrorDescription = msg.ErrorDescription, IsInError = msg.IsInErrorState });
        }

        /// <summary>
        /// In error, the heading becomes "Error". A description containing "Invalid"
        /// (case-sensitive match) shows the failure icon and the invalid-parameters message; any
        /// other text shows the disturbed-connection icon and message. Not in error, ErrorControlVm
        /// keeps its previous data and only IsInErrorState changes.
        /// </summary>
        private void UpdateErrorState(ErrorData errorData)
        {
            if (errorData.IsInError)
            {
                errorData.ErrorHeading = "Error";
                if (errorData.ErrorDescription.Contains("Invalid"))
                {
                    errorData.ErrorImagePath = new Uri("pack://application:,,,/Telsarel.Dtm.Common.PriveLor;component/Resources/Images/FdtIcons/device failure.ico");
                    errorData.ErrorDescription = UserMessages.InvalidParameters_StoreOfflineData;
                }
                else
                {
                    errorData.ErrorImagePath = new Uri("pack://application:,,,/Telsarel.Dtm.Common.PriveLor;component/Resources/Images/FdtIcons/DisconnectedDisturbed.ico");
                    errorData.ErrorDescription = UserMessages.OnlineUI_ConnectionDisturbed_Message;
                }
                _errorControlVm.UpdateData(errorData);
            }
            IsInErrorState = errorData.IsInError;
        }

        public ICommand ToggleDetailsCommand { get; private set; }
        /// <summary>
        /// Unlike ToggleDetailsCommand, these three commands have public setters, so they can be
        /// replaced after construction.
        /// </summary>
        public ICommand CloseDialogCommand { get; set; }
        public ICommand LoadFromDeviceCommand { get; set; }
        public ICommand SaveToDeviceCommand { get; set; }

        public ObservableCollection<DatasetComparison> DatasetComparisons
        {
            get;
        }

        /// <summary>
        /// Like the other flags below, the setter raises PropertyChanged only when the value
        /// actually changes.
        /// </summary>
        public bool IsBusy
        {
            get => _isBusy;

            private set
            {
                if (_isBusy == value)
                {
                    return;
                }

                _isBusy = value;
                InvokePropertyChanged(nameof(IsBusy));
            }
        }

        public bool IsDifferent
        {
            get => _isDifferent;

            private set
            {
                if (_isDifferent == value)
                {
                    return;
                }

                _isDifferent = value;
                InvokePropertyChanged(nameof(IsDifferent));
            }
        }

        public bool IsDetailVisible
        {
            get => _isDetailVisible;

            set
            {
                if (_isDetailVisible == value)
                {
                    return;
                }

                _isDetailVisible = value;
                InvokePropertyChanged(nameof(IsDetailVisible));
            }
        }

        public bool IsInitializing
        {
            get => _isInitializing;

            set
            {
                if (_isInitializing == value)
                {
                    return;
                }

                _isInitializing = value;
                InvokePropertyChanged(nameof(IsInitializing));
            }
        }

        public bool IsWritable
        {
            get => _isWritable;

            set
            {
                if (_isWritable == value)
                {
                    return;
                }

                _isWritable = value;
                InvokePropertyChanged(nameof(IsWritable));
            }
        }

        public ErrorControlVm ErrorControlVm => _errorControlVm;

        public bool IsInErrorState
        {
            get => _isInErrorState;

            set
            {
                if (_isInErrorState == value)
                {
                    return;
                }
                _isInErrorState = value;
                InvokePropertyChanged(nameof(IsInErrorState));
            }
        }
    }
}
