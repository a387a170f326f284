/*
 * Drives a live observation page that plots every parameter flagged as a process value on its own
 * chart and gauge. Initialize reads the data once, builds one ChartValue per flagged parameter and
 * starts a timer at the model's observe delay. Each tick then either reads fresh values and pushes
 * them into the charts, or, while the page is in fault, pushes NaN gaps. Device connection events
 * set IsPageFault, which picks the tick's branch. ReadData fetches values on the calling thread
 * and applies them on the UI thread, and closing or disposing stops the timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;
using Telsarel.Core.Ui.Controls;

namespace Telsarel.Core.Ui.ViewModels
{
    public class ObservePageViewModelUnused : CoreViewModel, IDisposable
    {
        private static readonly ICoreLogger Logger = LogManager<ObservePageViewModelUnused>.GetLogger();

        /// <summary>
        /// Created in Initialize; ReadData and RefreshPage both read through it, so Initialize must
        /// run before either.
        /// </summary>
        private ICoreDataContext _dataContext;
        private Timer _timer;

        public ObservePageViewModelUnused(ICoreParameterData data) : base(data)
        {
            ProcessValues = new List<ChartValue>();

            CustomActionButtons.Clear();
            // First throws if no standard button has the Cancel id, so the base class must have
            // added one by this point.
            StandardActionButtons.Remove(StandardActionButtons.First(b => b.ActionId == Cynorix.Dtm.Functions.StandardActionId.Cancel));
        }


        public List<ChartValue> ProcessValues { get; }

        /// <summary>
        /// Scales values above 1000 down by 1000 and switches to a k prefix with two decimals; for
        /// example 2500 with unit Pa gives 2.50 kPa, with the separator taken from the current
        /// culture. Exactly 1000, and any negative value, keeps the given format. displayFormat
        /// must be a composite format string with a {0} slot.
        /// </summary>
        private string LabelFormatter(double value, string displayFormat, string unit)
        {
            if (value > 1000)
            {
                value = value / 1000;
                unit = "k" + unit;
                displayFormat = "{0:N2}";
            }
            return string.Format(displayFormat, value) + " " + unit;

        }

        public override void Initialize()
        {
            ShowPageBusyMessage = true;
            IsPageBusy = true;

            // Must exist before the ReadData call below, which reads through it.
            _dataContext = new CoreDataContext(UserInterfaceFunctionComponent);

            this.ReadData();

            var observeDelay = ((ICoreParameterData)Data).DataModel.ObserveDelay;

            ((ICoreParameterData)Data).CoreDataProperties.ForEach(p =>
            {
                if (p.Value.DataItem.ProcessValue)
                {
                    var dateTime = DateTime.Now;
                    // Only flagged parameters get a chart, and Name keeps the dictionary key so
                    // ticks can look the parameter up again. The X window starts 29 seconds before
                    // now and ends at now. The formatters capture p, so they use the display
                    // settings read here until a tick replaces them.
                    ProcessValues.Add(new ChartValue
                    {
                        Title = p.Value.DataItem.Label,
                        Name = p.Key,
                        AxisYMin = Convert.ToDouble(p.Value.DataItem.Min),
                        AxisYMinThreshold = Convert.ToDouble(p.Value.DataItem.Min),
                        AxisYMax = Convert.ToDouble(p.Value.DataItem.Max),
                        AxisYMaxThreshold = Convert.ToDouble(p.Value.DataItem.Max),
                        AxisXMin = dateTime.Ticks - TimeSpan.FromSeconds(29).Ticks,
                        AxisXMax = dateTime.Ticks + TimeSpan.FromSeconds(0).Ticks,
                        AxisXStep = TimeSpan.FromMilliseconds(observeDelay).Ticks,
                        ChartValues = new LiveCharts.ChartValues<MeasureModel>(),
                        AxisXFormatter = v => new DateTime((long)v).ToString("mm:ss"),
                        AxisYFormatter = v => LabelFormatter(v, p.Value.DataItem.DisplayFormat, p.Value.DataItem.Unit),
                        GaugeValueFormatter = v => LabelFormatter(v, p.Value.DataItem.DisplayFormat, p.Value.DataItem.Unit)
                    });
                }
            });

            IsPageBusy = false;
            ShowPageBusyMessage = false;

            // Started only after ProcessValues is filled, since each tick walks that list;
            // System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread.
            _timer = new Timer(observeDelay);
            _timer.Elapsed += TimerOnElapsed;
            _timer.Start();
        }

        public override void RefreshPage()
        {
            Logger.Info("Refreshing page");
            // Runs ReadData as a DTM operation and afterwards, on the UI thread, refreshes the
            // action buttons and clears the busy flag.
            UserInterfaceFunctionComponent.DtmOperation.Execute((context, token) =>
            {
                this.ReadData();
            }, null, null, default(DtmOperationExecutionType), default(DtmOperationThreadType), nameof(RefreshPage), nameof(RefreshPage)).ContinueWith((operation, previousOperation) =>
                {
                    this.RefreshActionButtonDisplay();
                    this.IsPageBusy = false;
                }, DtmOperationThreadType.UiThread);
        }

        /// <summary>
        /// The timer is stopped while a tick runs and restarted at the end, even when the tick
        /// fails, so a slow read does not start a second tick on another thread.
        /// </summary>
        private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            _timer.Stop();
            try
            {

            // IsPageFault is set by the connection events handled in DtmSpecificEventOccured.
            if (IsPageFault)
            {
                // insert new value in chart with NaN to indicate failed communication
                ProcessValues.ForEach(p =>
                {

                    var dateTime = DateTime.Now;
                    // The gauge drops to 0 and the chart gets a NaN point so the line shows a gap;
                    // the Y axis is left as it was.
                    p.GaugeValue = 0;
                    p.ChartValues.Add(new MeasureModel
                    {
                        DateTime = dateTime,
                        Value = double.NaN
                    });
                    // Slides the window so its right edge is now and its left edge 29 seconds
                    // earlier.
                    p.AxisXMin = dateTime.Ticks - TimeSpan.FromSeconds(29).Ticks;
                    p.AxisXMax = dateTime.Ticks + TimeSpan.FromSeconds(0).Ticks;

                    // max number of chart values
                    if (p.ChartValues.Count > 30)
                    {
                        // Each tick adds exactly one point, so a single removal holds the list at
                        // 30: adding the 31st point drops the oldest.
                        p.ChartValues.RemoveAt(0);
                    }
                });
            }
            else
            {
                // Starts a fresh read; the loop below uses CoreDataProperties as they stand when
                // it runs.
                this.RefreshPage();

                ProcessValues.ForEach(p =>
                {
                    var dateTime = DateTime.Now;

                    // The indexer finds the parameter by the key stored in Name during Initialize.
                    var property = ((ICoreParameterData)Data).CoreDataProperties[p.Name];

                    // An empty or null value reads as 0; any other value, signed or not, is
                    // parsed as it is.
                    var rawValue = Convert.ToString(property.Value);
                    p.GaugeValue = string.IsNullOrWhiteSpace(rawValue) ? 0 : Convert.ToDouble(rawValue);

                    p.ChartValues.Add(new MeasureModel
                    {
                        DateTime = dateTime,
                        Value = p.GaugeValue
                    });

                    // NaN gap points are left out so min and max use only real readings; the point
                    // just added is included.
                    var values = p.ChartValues.Where(v => !double.IsNaN(v.Value)).ToList();

                    p.Title = property.DataItem.Label;
                    p.AxisYMinThreshold = Convert.ToDouble(property.DataItem.Min);
                    p.AxisYMaxThreshold = Convert.ToDouble(property.DataItem.Max);
                    // The shown range covers both the limits and every plotted reading; for
                    // example limits 0 to 100 with readings 5 to 120 give an axis from 0 to 120.
                    p.AxisYMin = Math.Min(values.Min(v => v.Value), p.AxisYMinThreshold);
                    p.AxisYMax = Math.Max(values.Max(v => v.Value), p.AxisYMaxThreshold);
                    p.AxisXMin = dateTime.Ticks - TimeSpan.FromSeconds(29).Ticks;
                    p.AxisXMax = dateTime.Ticks + TimeSpan.FromSeconds(0).Ticks;

                    // Formatters are rebuilt each tick so a changed display format or unit takes
                    // effect.
                    p.AxisYFormatter = v => LabelFormatter(v, property.DataItem.DisplayFormat, property.DataItem.Unit);
                    p.GaugeValueFormatter = v => LabelFormatter(v, property.DataItem.DisplayFormat, property.DataItem.Unit);

                    // max number of chart values
                    if (p.ChartValues.Count > 30)
                    {
                        p.ChartValues.RemoveAt(0);
                    }
                });
            }
            }
            finally
            {
            _timer.Start();
            }
        }

        public override bool WriteData()
        {
            throw new NotSupportedException();
        }

        public override void ReadData()
        {
            // The read itself runs on the calling thread; only applying the results is sent to the
            // UI thread, and Wait blocks until that is done.
            var result = _dataContext.ReadData(Filter.NoFilter, Data) as ICoreParameterDataIdValue;
            var parameterData = Data as ICoreParameterData;

            UserInterfaceFunctionComponent.DtmOperation.Execute((context, token) =>
            {
                if (result?.ParameterDetails != null)
                {
                    foreach (var parameter in result.ParameterDetails)
                    {
                        // First throws if a returned key has no matching property.
                        parameterData.CoreDataProperties.Where(p => p.Key == parameter.Key).First().Value.SetInternalValue(parameter.Value);
                    }

                    // A successful read clears the uncertain mark on every property; a missing
                    // result or missing details set it on every property.
                    parameterData.CoreDataProperties.Values.ForEach(p => p.IsUncertain = false);
                }
                else
                {
                    parameterData.CoreDataProperties.Values.ForEach(p => p.IsUncertain = true);
                }

                Data.AcceptChanges();
            }, null, null, DtmOperationExecutionType.Parallel, DtmOperationThreadType.UiThread, nameof(ReadData), nameof(ReadData)).Wait();
        }

        public override void DtmSpecificEventOccured(Fdt.FdtList<Cynorix.Dtm.DtmEventMessage> eventMessages)
        {
            // Cast throws if any message is not a CoreDtmEventMessage.
            Logger.Info("DtmSpecificEventOccured: " + string.Join(",", eventMessages.Cast<CoreDtmEventMessage>().Select(e => e.Topic.Id)));

            // Messages are handled in list order, so the last connection topic in the list decides
            // the final state.
            foreach (var eventMessage in eventMessages.Cast<CoreDtmEventMessage>())
            {
                if (UiTopics.ConnectionDisturbTopic.Id == eventMessage.Topic.Id)
                {
                    // device connected, page is a fault
                    IsConnected = true;
                    IsPageFault = true;
                }
                else if (UiTopics.ConnectionOnlineTopic.Id == eventMessage.Topic.Id)
                {
                    // device connected
                    IsConnected = true;
                    IsPageFault = false;
                }
                else if (UiTopics.ConnectionOfflineTopic.Id == eventMessage.Topic.Id)
                {
                    // device not connected
                    IsConnected = false;
                    IsPageFault = true;
                }
            }
        }

        /// <summary>
        /// Stops the timer so no further ticks are scheduled; the timer itself is released only in
        /// Dispose.
        /// </summary>
        public override void OnClose(bool cancellable)
        {
            _timer?.Stop();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~ObservePageViewModelUnused()
        {
            Dispose(false);
        }

        /// <summary>
        /// The timer is closed and disposed only on the Dispose path; the finalizer path touches
        /// nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _timer?.Close();
                _timer?.Dispose();
            }
        }
    }
}
