/*
 * Shows the parameter-data properties that have a diagnosis panel name, grouped by that panel name
 * and sorted by Order, with an optional filter that keeps only abnormal entries. Initialize
 * creates the data context, reads once, and then starts a one-second timer. Each tick calls
 * RefreshPage, which queues ReadData as an operation in the "Diagnosis" group and afterwards
 * refreshes the action buttons. ReadData reads the diagnosis values through the data context, then
 * applies them on the UI thread and refreshes the grouped view. Connection events set IsConnected
 * and IsPageFault, and OnClose stops the timer and cancels the "Diagnosis" group.
 */
using System;
using System.ComponentModel;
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
    internal class DiagnosisPageViewModel : CoreViewModel
    {
        private static readonly ICoreLogger Logger = LogManager<DiagnosisPageViewModel>.GetLogger();
        private ICoreDataContext _dataContext;
        private ICoreParameterData _data;

        public DiagnosisPageViewModel(ICoreParameterData data)
            : base(data)
        {
            _data = data;
            IsConnected = true;
            // The filter starts switched off, so every property with a panel name is visible at
            // first.
            _onlyAbnormalDiagnosis = false;

            // The source keeps only properties with a non-empty panel name, and grouping uses that
            // same name, so each panel becomes one group.
            CoreDataPropertyListViewSource = new CollectionViewSource
            {
                Source = data.CoreDataProperties.Values.Where(v => !string.IsNullOrEmpty(v.DiagnosisParameterPanelName)),
                GroupDescriptions = 
                {
                    new PropertyGroupDescription
                    {
                        PropertyName = nameof(CoreDataProperty.DiagnosisParameterPanelName),
                    }
                },
                SortDescriptions =
                {
                    new SortDescription(nameof(CoreDataProperty.Order), ListSortDirection.Ascending)
                }
            };

            var view = CoreDataPropertyListViewSource.View;
            // With the flag off every item passes; with it on, an item passes only if its
            // diagnosis type is Default and its Value string is exactly "True" (for example, Value
            // "False" is hidden).
            view.Filter += p =>
            {
                var cdp = p as CoreDataProperty;
                return !_onlyAbnormalDiagnosis ||
                      (cdp.DataItem.DiagnosisTypeInfo == DiagnosisTypeInfo.Default && 
                       cdp.Value == "True");
            };

            //remove standard callback for diagnosis tab
            this.CustomActionButtons.Clear();
            // First throws InvalidOperationException if StandardActionButtons holds no Cancel
            // button.
            var id = this.StandardActionButtons.First(b => b.ActionId == StandardActionId.Cancel);
            this.StandardActionButtons.Remove(id);

        }

        public CollectionViewSource CoreDataPropertyListViewSource { get; set; }

        private bool _onlyAbnormalDiagnosis;
        /// <summary>
        /// The filter reads the field each time the view is refreshed, so a new value takes effect
        /// at the next refresh, which ReadData performs on every cycle.
        /// </summary>
        public bool OnlyAbnormalDiagnosis
        {
            get { return _onlyAbnormalDiagnosis; }
            set { _onlyAbnormalDiagnosis = value; }
        }

        public override void Initialize()
        {
            ShowPageBusyMessage = true;
            IsPageBusy = true;

            // _dataContext must exist before ReadData runs, because ReadData reads through it.
            _dataContext = new CoreDataContext(UserInterfaceFunctionComponent);

            ReadActiveDeviceType();
            ReadData();

            IsPageBusy = false;
            ShowPageBusyMessage = false;

            // System.Timers.Timer raises Elapsed on a thread-pool thread every 1000 ms.
            _timer = new Timer(1000);
            _timer.Elapsed += TimerOnElapsed;
            _timer.Start();
        }


        public override void RefreshPage()
        {
            Logger.Info("Refreshing page");
            UserInterfaceFunctionComponent.DtmOperation.Execute((context, token) =>
            {
                ReadData();
            }, groupName: "Diagnosis", callerName: "RefreshPage").ContinueWith((operation, previousOperation) =>
            {
                RefreshActionButtonDisplay();
            }, DtmOperationThreadType.DtmThread);

        }

        private Timer _timer;

        /// <summary>
        /// The timer is stopped around the RefreshPage call and restarted after it returns; ticks
        /// do nothing once the page is closing or closed.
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

        public override void ReadData()
        {
            // The read happens outside the operation. Only applying the values runs on the UI
            // thread.
            var result = _dataContext.ReadData(Filter.Diagnosis, Data) as ICoreParameterDataIdValue;
            var parameterData = (Data as ICoreParameterData);

            UserInterfaceFunctionComponent.DtmOperation.Execute((context, token) =>
            {
                // If no details came back, every property is marked uncertain. Otherwise each
                // returned key's value is written, and all properties are cleared of uncertainty;
                // First throws if a returned key has no matching property.
                if (result.ParameterDetails != null)
                {
                    foreach (var parameter in result.ParameterDetails)
                    {
                        parameterData.CoreDataProperties.First(p => p.Key == parameter.Key).Value
                            .SetInternalValue(parameter.Value);
                    }
                    parameterData.CoreDataProperties.Values.ForEach(p => p.IsUncertain = false);

                }
                else
                {
                    parameterData.CoreDataProperties.Values.ForEach(p => p.IsUncertain = true);
                }

                Data.AcceptChanges();

                // Refreshing after the values change re-runs the abnormal filter and the sorting
                // against the new values.
                CoreDataPropertyListViewSource.View.Refresh();
            }
            , executionType: DtmOperationExecutionType.Immediate, threadType: DtmOperationThreadType.UI,
            groupName: "Diagnosis", callerName: "ReadData").Wait();

        }


        public override void DtmSpecificEventOccured(FdtList<DtmEventMessage> eventMessages)
        {
            Logger.Info("DtmSpecificEventOccured: " + string.Join(",", eventMessages.Cast<CoreDtmEventMessage>().Select(e => e.Topic.Id)));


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

        /// <summary>
        /// Cancelling the "Diagnosis" group covers the operations queued by both RefreshPage and
        /// ReadData.
        /// </summary>
        public override void OnClose(bool cancellable)
        {
            _timer?.Stop();

            UserInterfaceFunctionComponent.DtmOperation.CancelAll("Diagnosis");
        }

        #region dispose

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        ~DiagnosisPageViewModel()
        {
            Dispose(false);
        }


        /// <summary>
        /// The timer is released only on the disposing path; the finalizer path releases nothing.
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
