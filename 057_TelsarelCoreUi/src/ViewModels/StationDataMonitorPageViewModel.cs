/*
 * Shows a station's device data entries, grouped by each entry's Group. The constructor removes
 * the custom buttons and the Cancel button, then binds the view to the collection of a single
 * StationData object, which starts out marked unavailable. Initialize reads once and starts a
 * two-second timer; each tick calls RefreshPage, which queues ReadData in the "DeviceDataMonitor"
 * group. ReadData runs two operations in the "ReadData" group: first it reads optional data and
 * takes the first response's payload, then on the UI thread it copies that payload into the
 * existing StationData and refreshes the view. OnClose stops the timer and cancels the
 * "DeviceDataMonitor" group.
 */
using System;
using System.Linq;
using System.Timers;
using System.Windows.Data;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Functions;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.Ui.ViewModels
{
    public class StationDataMonitorPageViewModel : CoreViewModel
    {
        private static readonly ICoreLogger Logger = LogManager<StationDataMonitorPageViewModel>.GetLogger();
        private Timer _timer;

        /// <summary>
        /// station data containing devices and connected stations
        /// </summary>
        public CoreStationData StationData { get; set; }



        public StationDataMonitorPageViewModel(ICoreData data) : base(data)
        {
            this.CustomActionButtons.Clear();
            var id = this.StandardActionButtons.First(b => b.ActionId == StandardActionId.Cancel);
            this.StandardActionButtons.Remove(id);

            // StationData is created once, and the view source binds to its StationDeviceDataInfo.
            // ReadData therefore updates that collection in place and never replaces the object.
            StationData = new CoreStationData();
            StationData.StationDataAvailable = false;

            StationDataListViewSource = new CollectionViewSource
            {
                Source = StationData.StationDeviceDataInfo,
                GroupDescriptions =
                {
                    new PropertyGroupDescription
                    {
                        PropertyName = nameof(DeviceDataInfo.Group)
                    }
                }
            };
        }


        public CollectionViewSource StationDataListViewSource { get; set; }


        public override void Initialize()
        {
            ShowPageBusyMessage = true;
            IsPageBusy = true;

            ReadActiveDeviceType();
            ReadData();

            IsPageBusy = false;
            ShowPageBusyMessage = false;

            // Elapsed fires on a thread-pool thread every 2000 ms.
            _timer = new Timer(2000);
            _timer.Elapsed += TimerOnElapsed;
            _timer.Start();
        }

        /// <summary>
        /// A disturbed connection keeps IsConnected but marks a page fault. Online clears the
        /// fault. Offline marks the page disconnected and faulted and asks for the windows to
        /// close. Any other topic is ignored.
        /// </summary>
        public override void DtmSpecificEventOccured(FdtList<DtmEventMessage> eventMessages)
        {
            Logger.Info("DtmSpecificEventOccured: " + string.Join(",", eventMessages.Cast<CoreDtmEventMessage>()
                .Select(e => e.Topic.Id)));


            foreach (var eventMessage in eventMessages.Cast<CoreDtmEventMessage>())
            {
                if (UiTopics.ConnectionDisturbTopic.Id == eventMessage.Topic.Id)
                {
                    //activate online mode
                    IsConnected = true;
                    IsPageFault = true;
                }
                else if (UiTopics.ConnectionOnlineTopic.Id == eventMessage.Topic.Id)
                {
                    IsConnected = true;
                    IsPageFault = false;
                }
                else if (UiTopics.ConnectionOfflineTopic.Id == eventMessage.Topic.Id)
                {
                    IsConnected = false;
                    IsPageFault = true;
                    //ask main window to close itself and all child dialogs
                    UserInterfaceFunctionComponent.Function.SendCloseRequest();
                }
            }
        }

        public override void OnClose(bool cancellable)
        {
            _timer?.Stop();

            UserInterfaceFunctionComponent.DtmOperation.CancelAll("DeviceDataMonitor");
        }

        public override void ReadData()
        {
            // Per the comment below, the responses are only valid inside this operation, so they
            // are returned as the operation's result.
            var readDataTask = UserInterfaceFunctionComponent.DtmOperation.Execute((context, token) =>
                {
                    //read optional data, data read by data context is only visible for this dtm operation.
                    //a later read of the ui component will be done with another data context and has
                    //different data received.
                    var responses = UserInterfaceFunctionComponent.Function.DataContext.ReadOptionalData<CoreResponseMessage, CoreRequestMessage>();

                    return responses;
                }, executionType: DtmOperationExecutionType.Immediate,
                groupName: "ReadData",
                callerName: "ReadData");

            // End waits for the read and returns its list. An empty list, or a first payload that
            // is not CoreStationData, yields null through FirstOrDefault, ?. and as.
            var result = DtmOperation<FdtList<DtmResponseMessage>>.End(readDataTask)
                .Cast<CoreResponseMessage>().FirstOrDefault()?.Payload as CoreStationData;

            UserInterfaceFunctionComponent.DtmOperation.Execute((context, token) =>
            {
                // A null result, or a page that is closing, leaves the previous StationData
                // untouched, but the view is still refreshed.
                if (!IsClosing)
                {
                    if (result != null)
                    {
                        StationData.StationDataAvailable = result.StationDataAvailable;
                        // Clear followed by AddRange replaces the entries while keeping the same
                        // bound collection instance.
                        StationData.StationDeviceDataInfo.Clear();
                        StationData.StationDeviceDataInfo.AddRange(result.StationDeviceDataInfo);
                    }
                }

                StationDataListViewSource.View.Refresh();
            }, executionType: DtmOperationExecutionType.Immediate, threadType: DtmOperationThreadType.UI,
            groupName: "ReadData", callerName: "ReadData").Wait();

        }


        public override void RefreshPage()
        {
            Logger.Info("Refreshing page");

            UserInterfaceFunctionComponent.DtmOperation.Execute((context, token) =>
            {

                ReadData();

            }, groupName: "DeviceDataMonitor", callerName: "RefreshPage").ContinueWith((operation, previousOperation) =>
                {
                    // The button refresh is skipped once closing has begun.
                    if (!IsClosing)
                    {
                        RefreshActionButtonDisplay();
                    }
                }, DtmOperationThreadType.DtmThread);
        }


        /// <summary>
        /// The timer is paused for the RefreshPage call and restarted after it returns; nothing
        /// happens once the page is closing or closed.
        /// </summary>
        private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            if (!IsClosing && !IsClosed)
            {
                _timer.Stop();
                RefreshPage();
                _timer.Start();
            }
        }



        #region dispose
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        ~StationDataMonitorPageViewModel()
        {
            Dispose(false);
        }


        /// <summary>
        /// Only the disposing path closes and disposes the timer; the finalizer path leaves it
        /// alone.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // free other managed objects that implement
                // IDisposable only

                _timer?.Close();
                _timer?.Dispose();
            }
        }
        #endregion

    }
}
