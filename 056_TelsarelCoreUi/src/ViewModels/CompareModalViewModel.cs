/*
 * Backs a modal that shows how a dataset compares with the device and lets the user copy it in
 * either direction. The constructor treats Data as ComparisonData and builds a grouped view over
 * its ComparisonDetails collection. It also registers load and store buttons plus a close button.
 * Initialize must run before ReadData, because ReadData uses the data context Initialize creates.
 * ReadData fetches a fresh comparison and copies it into the existing collection inside a DTM
 * operation, so the grouped view keeps its source. Connection events and completed load or store
 * requests lead to RefreshPage.
 */
using Cynorix.Dtm.Ui;
using Fdt;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using static Fdt.UserInfo;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;
using Telsarel.Core.Ui.Properties;

namespace Telsarel.Core.Ui.ViewModels
{
    public class CompareModalViewModel : CoreViewModel
    {
        private static readonly ICoreLogger Logger = LogManager<CompareModalViewModel>.GetLogger();

        private ICoreDataContext _dataContext;

        private bool _isDetailVisible;

        public CompareModalViewModel(ICoreData data) : base(data)
        {
            ShowPageBusyMessage = true;

            ToggleDetailsCommand = new RelayCommand(o => { ToggleDetails(); });

            CustomActionButtons.Clear();
            // For both transfer buttons, the first predicate needs the comparison to report a
            // difference and the current user to hold Write level. The second predicate always
            // returns true.
            CustomActionButtons.Add(new CustomActionButton(() => { return ((ComparisonData)Data).IsDifferent && (UserInterfaceFunctionComponent.GetUserInfo().Level == UserLevel.Write); }, () => { return true; }, Constant.CustomActionLoadFromDevice, Resources.LoadFromDeviceButtonLabel, ""));
            CustomActionButtons.Add(new CustomActionButton(() => { return ((ComparisonData)Data).IsDifferent && (UserInterfaceFunctionComponent.GetUserInfo().Level == UserLevel.Write); }, () => { return true; }, Constant.CustomActionStoreToDevice, Resources.StoreToDeviceButtonLabel, ""));

            StandardActionButtons.Clear();
            StandardActionButtons.Add(new StandardActionButton(() => { return true; }, () => { return true; }, StandardActionId.CloseUserInterface));

            // The grouping is attached to the default view of the collection itself, so later
            // Clear and Add calls on that same instance appear in the view after Refresh.
            ComparisonDetailsViewSource = CollectionViewSource.GetDefaultView(((ComparisonData)Data).ComparisonDetails);
            ComparisonDetailsViewSource.GroupDescriptions.Add(new PropertyGroupDescription() { PropertyName = "GroupLabel" });
        }

        public bool IsDetailVisible
        {
            get
            {
                return _isDetailVisible;
            }
            set
            {
                OnPropertyChanged(ref _isDetailVisible, value);
            }
        }

        public ICollectionView ComparisonDetailsViewSource { get; set; }
        public ICommand ToggleDetailsCommand { get; private set; }

        private void ToggleDetails()
        {
            IsDetailVisible = !IsDetailVisible;
        }

        public override void Initialize()
        {
            _dataContext = new CoreDataContext(UserInterfaceFunctionComponent);
        }

        public override void ReadData()
        {
            // The fresh comparison is read outside the DTM operation; only the copy into the bound
            // collection runs inside it.
            var data = _dataContext.ReadData(Filter.FunctionComparison, Data) as ComparisonData;
            var comparisonData = Data as ComparisonData;
            // When the existing details collection is null, nothing is copied, IsDifferent keeps
            // its old value and the view is not refreshed.
            if (comparisonData.ComparisonDetails != null)
            {
                // Clearing and refilling keeps the collection instance the view was built on. Wait
                // blocks ReadData until the copy, the IsDifferent update and the refresh are done.
                // The details panel is collapsed on every read.
                UserInterfaceFunctionComponent.DtmOperation.Execute((context, token) =>
                {
                    ((ComparisonData)Data).ComparisonDetails.Clear();
                    data.ComparisonDetails.ForEach(r =>
                    {
                        comparisonData.ComparisonDetails.Add(r);
                    });
                    comparisonData.IsDifferent = data.IsDifferent;
                    ComparisonDetailsViewSource.Refresh();
                    IsDetailVisible = false;
                }).Wait();
            }
        }

        public override void DtmSpecificEventOccured(FdtList<DtmEventMessage> eventMessages)
        {
            Logger.Info($"DtmSpecificEventOccured: {string.Join(",", eventMessages.Cast<CoreDtmEventMessage>().Select(e => e.Topic.Id))}", nameof(DtmSpecificEventOccured));

            foreach (var m in eventMessages.Cast<CoreDtmEventMessage>())
            {
                // A disturbance only flags a page fault; coming back online clears the fault and
                // refreshes the page.
                if (UiTopics.ConnectionDisturbTopic.Id == m.Topic.Id)
                {
                    IsPageFault = true;

                }
                else if (UiTopics.ConnectionOnlineTopic.Id == m.Topic.Id)
                {
                    IsPageFault = false;
                    RefreshPage();
                }
            }
        }
        public override void OnCustomActionInvoke(int actionId)
        {
            // Each case sends a single request topic and calls RefreshPage in the completion
            // callback; any other action id sends nothing.
            IsPageBusy = true;

            switch (actionId)
            {
                // LOAD_FROM_DEVICE
                case Constant.CustomActionLoadFromDevice:
                    UserInterfaceFunctionComponent.DtmUiMessaging.SendTopics(new FdtList<DtmRequestMessage>() { new CoreRequestMessage(Topics.LoadDatasetFromDeviceTopic, UserInterfaceFunctionComponent) }, (ar) =>
                    {
                        RefreshPage();
                    });

                    break;

                // STORE_TO_DEVICE
                case Constant.CustomActionStoreToDevice:
                    UserInterfaceFunctionComponent.DtmUiMessaging.SendTopics(new FdtList<DtmRequestMessage>() { new CoreRequestMessage(Topics.StoreDatasetToDeviceTopic, UserInterfaceFunctionComponent) }, (ar) =>
                    {
                        RefreshPage();
                    });
                    break;
            }
        }
    }
}
