/*
 * Immutable description of a value-type process data panel, holding a title and four Updater
 * objects; it matches ProcessAlarmDataUi member for member and differs only in reporting
 * ProcessDataTypes.Value.
 */
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Ui.Interfaces;

namespace Telsarel.Core.Ui
{

	public class ProcessValueDataUi : IProcessDataUi
	{
		

		public ProcessValueDataUi(string title, Updater mainValueUpdater, Updater detailValueUpdater, Updater gaugeValueUpdater, Updater trendDataUpdater)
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
			get { return ProcessDataTypes.Value; }
		}
	}
}
