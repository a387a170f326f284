/*
 * Describes one alarm entry for the observe page: a title and four updaters whose source ids the
 * page subscribes to. Its type is Alarm, so the page builds an alarm control for it.
 */
using Telsarel.Dtm.Common;
using Telsarel.Dtm.Common.Gui.UiFunctions;

namespace Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi
{
    public class ProcessAlarmDataUi : IProcessDataUi
    {
        public ProcessAlarmDataUi(string title, Updater mainValueUpdater, Updater detailValueUpdater,
            Updater gaugeValueUpdater, Updater trendDataUpdater)
        {
            Title = title;
            MainValueUpdater = mainValueUpdater;
            DetailValueUpdater = detailValueUpdater;
            GaugeValueUpdater = gaugeValueUpdater;
            TrendDataUpdater = trendDataUpdater;
        }

        public Updater VisibilityUpdater { get; }

        public string Title { get; }

        public Updater MainValueUpdater { get; }

        public Updater DetailValueUpdater { get; }

        public Updater GaugeValueUpdater { get; }

        public Updater TrendDataUpdater { get; }

        public ProcessDataTypes ProcessDataType => ProcessDataTypes.Alarm;

    }
}
