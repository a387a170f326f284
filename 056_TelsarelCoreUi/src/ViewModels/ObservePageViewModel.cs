/*
 * Drives a live observation page that plots a device's process values on charts and gauges.
 * Initialize reads the device parameters once, builds one ChartValue for each property flagged as
 * a process value, then starts a timer whose interval is the data model's ObserveDelay in
 * milliseconds. Each tick stops the timer and then does one of two things. It either refreshes the
 * page and appends the current reading, or, while IsPageFault is set, appends a NaN gap. It then
 * trims each series to 30 points and restarts the timer in a finally block. DTM connection events
 * set IsConnected and IsPageFault, and OnClose and Dispose stop and release the timer.
 */
using Cynorix.Dtm.Ui;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.Ui.ViewModels
{
	public class ObservePageViewModel : CoreViewModel, IDisposable
	{
		private static readonly ICoreLogger Logger = LogManager<ObservePageViewModel>.GetLogger();

		public ObservePageViewModel(DataAccess.Interfaces.ICoreParameterData data) : base(data)
		{
			// Created empty here and filled in Initialize.
			ProcessValues = new List<ChartValue>();
			CustomActionButtons.Clear();
			// First throws InvalidOperationException if no standard button has the Apply action
			// id.
			StandardActionButtons.Remove(StandardActionButtons.First(b => b.ActionId == StandardActionId.Apply));
		}	    

		#region Properties

		public List<ChartValue> ProcessValues { get; }

        #endregion
        /// <summary>
        /// Only values greater than 1000 are scaled: they are divided by 1000, the unit gets a k
        /// prefix and the format becomes two decimals. For example, 2500 with unit Pa gives "2.50
        /// kPa" in a culture with a dot separator. Values of 1000 or less, including large
        /// negatives, keep displayFormat, which must be a composite format using {0}.
        /// </summary>
        private string LabelFormatter(double value, string displayFormat, string unit)
        {

            if (value > 1000)
            {
                value = value / 1000;
                unit = $"k{unit}";
                displayFormat = "{0:N2}";
            }

            return $"{string.Format(displayFormat, value)} {unit}";
        }

        #region Overrides of CoreViewModel

        public override void Initialize()
		{

            // Both busy flags are set before the blocking read and cleared only after every series
            // has been built.
            ShowPageBusyMessage = true;
			IsPageBusy = true;
			// The data context must exist before ReadData, which reads through it.
			_dataContext = new CoreDataContext(UserInterfaceFunctionComponent);
            ReadData();

            // ObserveDelay serves both as the timer interval in milliseconds and, converted to
            // ticks, as the X-axis step.
            var delay = ((ICoreParameterData)Data).DataModel.ObserveDelay;
            ((ICoreParameterData)Data).CoreDataProperties.ForEach(p =>
            {
                // Only data items flagged ProcessValue get a series, and Name keeps the dictionary
                // key so each tick can look the property up again.
                if (p.Value.DataItem.ProcessValue)
				{
				    // The X window runs from 29 seconds before now up to now, measured in DateTime
				    // ticks; 29 seconds is 290,000,000 ticks.
				    var now = DateTime.Now;
				    ProcessValues.Add(new ChartValue
					{
						Title = p.Value.DataItem.Label,
						Name = p.Key,	
						AxisYMin = Convert.ToDouble(p.Value.DataItem.Min),
                        AxisYMinThreshold = Convert.ToDouble(p.Value.DataItem.Min),
                        AxisYMax = Convert.ToDouble(p.Value.DataItem.Max),
                        AxisYMaxThreshold = Convert.ToDouble(p.Value.DataItem.Max),
                        AxisXMin = now.Ticks - TimeSpan.FromSeconds(29).Ticks,
						AxisXMax = now.Ticks + TimeSpan.FromSeconds(0).Ticks,
                        AxisXStep = TimeSpan.FromMilliseconds(delay).Ticks,
						ChartValues = new LiveCharts.ChartValues<Controls.MeasureModel>(),
						AxisXFormatter = v => new DateTime((long)v).ToString(@"mm:ss"),
						AxisYFormatter = v => LabelFormatter(v, p.Value.DataItem.DisplayFormat, p.Value.DataItem.Unit),
						GaugeValueFormatter = v => LabelFormatter(v, p.Value.DataItem.DisplayFormat, p.Value.DataItem.Unit)
                    });
				}
			});
			IsPageBusy = false;
            ShowPageBusyMessage = false;

            // The timer is created after the series exist. Its Elapsed event is raised on a
            // thread-pool thread unless a synchronizing object is set.
            _timer = new Timer(delay);
			_timer.Elapsed += TimerOnElapsed;
			_timer.Start();
		}

		private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
		{
            // Stopping here and restarting in finally makes the next interval count from the end
            // of this tick, even when the tick throws.
            _timer.Stop();
            try
            {
            if (!IsPageFault)
			{
				// The page is refreshed before the values are read back from CoreDataProperties.
				RefreshPage();
				ProcessValues.ForEach(p =>
				{
				    var now = DateTime.Now;
                    var property = ((ICoreParameterData)Data).CoreDataProperties[p.Name];
					var text = Convert.ToString(property.Value);
					p.GaugeValue = Convert.ToDouble(string.IsNullOrEmpty(text) ? "0" : text);
					p.ChartValues.Add(new Controls.MeasureModel
					{
						DateTime = now,
						Value = p.GaugeValue
                    });
					// NaN gap points are excluded. Min and Max over the remaining points widen the
					// Y range past the configured limits when a reading falls outside them; for
					// example, limits 0..100 and a reading of 120 give AxisYMax 120.
					var values = p.ChartValues.Where(v => !double.IsNaN(v.Value)).ToList();

					p.Title = property.DataItem.Label;
					p.AxisYMinThreshold = Convert.ToDouble(property.DataItem.Min);
                    p.AxisYMaxThreshold = Convert.ToDouble(property.DataItem.Max);
			        p.AxisYMin = Math.Min(values.Min(v => v.Value), p.AxisYMinThreshold);
			        p.AxisYMax = Math.Max(values.Max(v => v.Value), p.AxisYMaxThreshold);
			        p.AxisXMin = now.Ticks - TimeSpan.FromSeconds(29).Ticks;
			        p.AxisXMax = now.Ticks + TimeSpan.FromSeconds(0).Ticks;
                    // The formatters are rebuilt each tick so they use the data item's current
                    // DisplayFormat and Unit.
                    p.AxisYFormatter = v => LabelFormatter(v, property.DataItem.DisplayFormat, property.DataItem.Unit);
			        p.GaugeValueFormatter = v => LabelFormatter(v, property.DataItem.DisplayFormat, property.DataItem.Unit);

                    // Trimming happens after the add, so each series keeps at most 30 points; at a
                    // 1000 ms delay those span the 29-second window.
                    if (p.ChartValues.Count > 30)
						p.ChartValues.RemoveAt(0);
				});
            }
			else
			{
				// Fault branch: the gauge shows 0 and a NaN point leaves a gap. The Y axis and
				// formatters are left as they were, while the X window still slides.
				ProcessValues.ForEach(p =>
				{
				    var now = DateTime.Now;
					p.GaugeValue = 0;
					p.ChartValues.Add(new Controls.MeasureModel
					{
						DateTime = now,
						Value = double.NaN
					});
				    p.AxisXMin = now.Ticks - TimeSpan.FromSeconds(29).Ticks;
				    p.AxisXMax = now.Ticks + TimeSpan.FromSeconds(0).Ticks;
                    if (p.ChartValues.Count > 30)
						p.ChartValues.RemoveAt(0);
				});
            }
            }
            finally
            {
			_timer.Start();
            }
        }

	    public override void ReadData()
	    {
            // The as-cast yields null when the result is of another type, which sends the update
            // into the uncertain branch below.
            var parameters = _dataContext.ReadData(Filter.Device, Data) as ICoreParameterDataIdValue;
            var parameterData = Data as ICoreParameterData;
		    // The operation is waited on, so ReadData returns only after the properties have been
		    // updated.
		    UserInterfaceFunctionComponent.DtmOperation.Execute((context, token) =>
		    {
		        if (parameters?.ParameterDetails != null)
		        {
		            foreach (var parameter in parameters.ParameterDetails)
		            {
		                // Every returned key must exist in CoreDataProperties, or First throws.
		                parameterData.CoreDataProperties.Where(p => p.Key == parameter.Key).First().Value.SetInternalValue(parameter.Value);
		            }

		            // After a successful read, every property is marked certain, including ones
		            // missing from the result.
		            parameterData.CoreDataProperties.Values.ForEach(p =>
		            {
		                p.IsUncertain = false;
		            });
		        }
				else
				{
					// Without parameter details, values are left untouched and every property is
					// flagged uncertain.
					parameterData.CoreDataProperties.Values.ForEach(p =>
					{
						p.IsUncertain = true;
					});

				}

				// AcceptChanges runs in both branches.
				this.Data.AcceptChanges();
            }).Wait();
        }

		public override void DtmSpecificEventOccured(FdtList<DtmEventMessage> eventMessages)
		{
			// Cast throws InvalidCastException if any message is not a CoreDtmEventMessage.
			Logger.Info($"DtmSpecificEventOccured: {string.Join(",", eventMessages.Cast<CoreDtmEventMessage>().Select(e => e.Topic.Id))}");
			foreach (var message in eventMessages.Cast<CoreDtmEventMessage>())
			{
				// Disturbed means connected but faulted, online means connected without fault, and
				// offline means disconnected and faulted. Other topics are ignored, and when
				// several messages arrive the last matching one decides.
				if (UiTopics.ConnectionDisturbTopic.Id == message.Topic.Id)
				{
					IsConnected = true;
					IsPageFault = true;
				}
				else if (UiTopics.ConnectionOnlineTopic.Id == message.Topic.Id)
				{
					IsConnected = true;
					IsPageFault = false;
				}
				else if (UiTopics.ConnectionOfflineTopic.Id == message.Topic.Id)
				{
					IsConnected = false;
					IsPageFault = true;
				}
			}
		}

        public override void OnClose(bool cancellable)
        {
            // Only stops the timer; the timer is released in Dispose.
            _timer?.Stop();
        }
        #region IDisposable implementation

        public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		~ObservePageViewModel()
		{
			// do the cleanup in case somebody forgot to call Dispose.
			Dispose(false);
		}

		/// <summary>
		/// Only the managed timer is released, and only when disposing is true, so the finalizer
		/// path frees nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Free managed resources
				_timer?.Close();
				_timer?.Dispose();
			}
		}
		#endregion

	    #endregion
        /// <summary>
        /// Set in Initialize, which must therefore run before ReadData.
        /// </summary>
        private DataAccess.Interfaces.ICoreDataContext _dataContext;
        /// <summary>
        /// Null until Initialize, hence the null-conditional calls in OnClose and Dispose.
        /// </summary>
        private Timer _timer;
	}
}
