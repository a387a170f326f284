/*
 * Holds the display state for one value-type process data entry. Update filters the parameter
 * values for each of the four updaters of an IProcessDataUi and shows the main and detail results
 * as text. It lets the gauge updater change the value gauge in place and feeds trend samples to
 * the trend chart.
 */
namespace Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using SydaRio.DtmManager.DtmUiMessages;
    using Telsarel.Dtm.Common.Gui.Controls.Gauge;
    using Telsarel.Dtm.Common.Gui.Controls.Chart;

    public class ProcessValueDataUiControlViewModel : CoreNotifyPropertyChanged, IProcessDataUiControlViewModel
    {
        private string _detailValue;
        private IGaugeViewModel _gaugeVm;
        private string _mainValue;
        private string _title;
        private TrendChartViewModel _trendViewMdoel;

        /// <summary>
        /// Creating the chart and a value gauge here lets Update use them without null checks.
        /// </summary>
        public ProcessValueDataUiControlViewModel()
        {
            _trendViewMdoel = new TrendChartViewModel();
            _gaugeVm = new ValueGaugeViewModel();
        }

        public IGaugeViewModel GaugeVm
        {
            get
            {
                return _gaugeVm;
            }
            set
            {
                OnPropertyChanged(ref _gaugeVm, value);
            }
        }

        public TrendChartViewModel TrendChartViewModel
        {
            get { return _trendViewMdoel; }
            set { OnPropertyChanged(ref _trendViewMdoel, value); }
        }

        public string Title
        {
            get { return _title; }
            set { OnPropertyChanged(ref _title, value); }
        }

        public string MainValue
        {
            get { return _mainValue; }
            set { OnPropertyChanged(ref _mainValue, value); }
        }

        public string DetailValue
        {
            get { return _detailValue; }
            set { OnPropertyChanged(ref _detailValue, value); }
        }

        public void Update(IProcessDataUi processData, Dictionary<String, ParameterUiInfo> parameterUiInfos, DateTime dateTime, bool resetTrend, bool errorCondition)
        {

            // On a reset, the stored trend samples are cleared before new data arrives, and
            // resetTrend is still passed on to the chart at the end of Update.
            if (resetTrend)
            {
                TrendChartViewModel.ProcessDataCollection.Clear();
            }

            // Every updater below is filtered the same way: only entries whose key appears in its
            // SourceParameterIds are passed, so an updater never sees parameters it did not
            // declare.
            var mainValueData = parameterUiInfos.Where(d => processData.MainValueUpdater.SourceParameterIds.Contains(d.Key)).ToDictionary(x => x.Key, x => x.Value);

            // The updater must return a non-null value, because ToString is called on the result.
            MainValue = processData.MainValueUpdater.Update(mainValueData, null).ToString();

            var detailData = parameterUiInfos.Where(d => processData.DetailValueUpdater.SourceParameterIds.Contains(d.Key)).ToDictionary(x => x.Key, x => x.Value);

            DetailValue = processData.DetailValueUpdater.Update(detailData, null).ToString();

            var gaugeData = parameterUiInfos.Where(d => processData.GaugeValueUpdater.SourceParameterIds.Contains(d.Key)).ToDictionary(x => x.Key, x => x.Value);

            // The return value is ignored, because the updater writes into GaugeVm directly.
            processData.GaugeValueUpdater.Update(gaugeData, GaugeVm);

            var trendData = parameterUiInfos.Where(d => processData.TrendDataUpdater.SourceParameterIds.Contains(d.Key)).ToDictionary(x => x.Key, x => x.Value);

            // A result that is neither a TrendDataVm nor null makes this cast throw before the
            // chart is touched.
            var trendVm = (TrendDataVm)processData.TrendDataUpdater.Update(trendData, null);

            TrendChartViewModel.Update(resetTrend, errorCondition, trendVm, dateTime);
        }
    }
}
