/*
 * Describes one value-type process data item: a title plus four updaters for the main value,
 * detail value, gauge and trend. Its get-only properties are set once in the constructor and read
 * by the control view models' Update methods. ProcessDataType always reports Value.
 */
namespace Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi
{
    public class ProcessValueDataUi : IProcessDataUi
    {
        public ProcessValueDataUi(string title, Updater mainValueUpdater, Updater detailValueUpdater,
            Updater gaugeValueUpdater, Updater trendDataUpdater)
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

        public ProcessDataTypes ProcessDataType => ProcessDataTypes.Value;
    }
}
