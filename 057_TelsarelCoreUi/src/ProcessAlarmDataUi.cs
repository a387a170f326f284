/*
 * Immutable description of an alarm-type process data panel: a title plus four Updater objects
 * that a control view model runs to fill its main value, detail value, gauge and trend.
 */
using Telsarel.Core.Ui.Interfaces;

namespace Telsarel.Core.Ui
{
	internal class ProcessAlarmDataUi : IProcessDataUi
	{
		public ProcessAlarmDataUi(string title, Updater mainValueUpdater, Updater detailValueUpdater, Updater gaugeValueUpdater, Updater trendDataUpdater)
		{
			Title = title;
			MainValueUpdater = mainValueUpdater;
			DetailValueUpdater = detailValueUpdater;
			GaugeValueUpdater = gaugeValueUpdater;
			TrendDataUpdater = trendDataUpdater;
		}

		public string Title { get; }
		public Updater MainValueUpdater { get; }
		public Updater DetailValueUpdater { get; }
		public Updater GaugeValueUpdater { get; }
		public Updater TrendDataUpdater { get; }
		public ProcessDataTypes ProcessDataType
		{
			// Fixed to Alarm, which tells this apart from ProcessValueDataUi, which reports Value.
			get { return ProcessDataTypes.Alarm; }
		}
	}
}
