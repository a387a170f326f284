namespace Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi
{
    using System.Collections.Generic;

    using SydaRio.DtmManager.DtmUiMessages;

    using Telsarel.Dtm.Common.Gui.Controls.Gauge;
    using Telsarel.Dtm.Common.Gui.Controls.Chart;

    /// <summary>
    /// Class holat encapsulates updating of one property
    /// </summary>
    public class Updater
    {
        /// <summary>
        /// gets or sets the ParameterIds that are necessary to update this updater
        /// </summary>
        public List<string> SourceParameterIds { get; set; }

        /// <summary>
        /// Updates property
        /// gets:
        ///     parameter values that are available in DTM memory and the update target
        /// returns:
        ///     new property value
        /// </summary>
        public UpdateTargetAction Update;

        public Updater()
        {
        }
    }

    /// <summary>
    /// Class for encapsulation of rerieval of dynamic process data to be displayed in the UI.
    /// </summary>
    public class ProcessValueDataUi : IProcessDataUi
    {
        /// <summary>
        /// All four updaters are used on every update, so none of them may be null.
        /// </summary>
        public ProcessValueDataUi(string title, Updater mainValueUpdater,Updater detailValueUpdater,  Updater gaugeValueUpdater, Updater trendDataUpdater)
        {
            Title = title;
            MainValueUpdater = mainValueUpdater;
            DetailValueUpdater = detailValueUpdater;
            GaugeValueUpdater = gaugeValueUpdater;
            TrendDataUpdater = trendDataUpdater;
        }
        public string Title { get;  }
        public Updater MainValueUpdater { get; }
        public Updater DetailValueUpdater { get; }
        public Updater GaugeValueUpdater { get; }
        public Updater TrendDataUpdater { get; }

        /// <summary>
        /// Always Value, whichever updaters are supplied.
        /// </summary>
        public ProcessDataTypes ProcessDataType
        {
            get { return ProcessDataTypes.Value; }
        }
    }
}
