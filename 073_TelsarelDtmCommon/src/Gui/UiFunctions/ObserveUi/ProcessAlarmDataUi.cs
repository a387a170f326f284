/*
 * Describes one alarm entry of the observe page: a title and four updaters fixed at construction,
 * plus a type that makes the page build an alarm control for it.
 */
namespace Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi
{
    public class ProcessAlarmDataUi : IProcessDataUi
    {
        #region constructor

        public ProcessAlarmDataUi(string title, Updater mainValueUpdater, Updater detailValueUpdater, Updater gaugeValueUpdater, Updater trendDataUpdater)
        {     
            Title = title;
            MainValueUpdater = mainValueUpdater;
            DetailValueUpdater = detailValueUpdater;
            GaugeValueUpdater = gaugeValueUpdater;
            TrendDataUpdater = trendDataUpdater;
        }

        #endregion

        #region properties

        public Updater VisibilityUpdater { get; }
        public string Title { get; }
        public Updater MainValueUpdater { get;  }
        public Updater DetailValueUpdater { get;  }
        public Updater GaugeValueUpdater { get;  }
        public Updater TrendDataUpdater { get;  }
        /// <summary>
        /// Fixed to Alarm whatever updaters are given; ObservePageViewModel uses it to create a
        /// ProcessAlarmDataUiControlViewModel.
        /// </summary>
        public ProcessDataTypes ProcessDataType { get { return ProcessDataTypes.Alarm; } }

        #endregion
    }
}
