/*
 * Holds the display state for one alarm-type process data entry. Update runs the four updaters of
 * an IProcessDataUi in turn, giving each only the parameter entries it declares. It stores the
 * main and detail results as text and lets the gauge updater fill the alarm gauge in place. Trend
 * samples go to the trend chart view model.
 */
namespace Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using SydaRio.DtmManager.DtmUiMessages;
    using Telsarel.Dtm.Common.Gui.Controls.Gauge;
    using Telsarel.Dtm.Common.Gui.Controls.Chart;

    public class ProcessAlarmDataUiControlViewModel : CoreNotifyPropertyChanged, IProcessDataUiControlViewModel
    {
        private string _detailValue;
        private IGaugeViewModel _gaugeVm;
        private string _mainValue;
        private string _title;
        private TrendChartViewModel _trendViewMdoel;
        private TrendChartViewModel _trendVm;
        private bool _visible;

        /// <summary>
        /// Creates the trend chart and an alarm gauge up front, so Update can pass GaugeVm and call
        /// TrendChartViewModel without null checks.
        /// </summary>
        public ProcessAlarmDataUiControlViewModel()
        {
            _trendViewMdoel = new TrendChartViewModel();
            _gaugeVm = new AlarmGaugeViewModel();
        }

        public bool Visible
        {
            get { return _visible; }
            set { OnPropertyChanged(ref _visible, value); }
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

        public TrendChartViewModel TrendChartViewModel
        {
            get { return _trendViewMdoel; }
            set { OnPropertyChanged(ref _trendViewMdoel, value); }
        }

        public void Update(IProcessDataUi processData, Dictionary<String, ParameterUiInfo> parameterUiInfos, DateTime dateTime, bool resetTrend, bool errorCondition)
        {
            // Keeps only the entries whose key is listed in the updater's SourceParameterIds. For
            // keys A, B, C and ids B, D, the result holds just B, because ids without a value are
            // skipped.
            var mainValueData = parameterUiInfos.Where(d => processData.MainValueUpdater.SourceParameterIds.Contains(d.Key)).ToDictionary(x => x.Key, x => x.Value);

            // No target is passed, so the updater's return value is the new text. It must not be
            // null, because ToString is called on it.
            MainValue = processData.MainValueUpdater.Update(mainValueData, null).ToString();

            var detailData = parameterUiInfos.Where(d => processData.DetailValueUpdater.SourceParameterIds.Contains(d.Key)).ToDictionary(x => x.Key, x => x.Value);

            DetailValue = processData.DetailValueUpdater.Update(detailData, null).ToString();

            var gaugeData = parameterUiInfos.Where(d => processData.GaugeValueUpdater.SourceParameterIds.Contains(d.Key)).ToDictionary(x => x.Key, x => x.Value);

            // The gauge view model is the update target and the return value is discarded, so the
            // updater changes the gauge in place.
            processData.GaugeValueUpdater.Update(gaugeData, GaugeVm);

            var trendData = parameterUiInfos.Where(d => processData.TrendDataUpdater.SourceParameterIds.Contains(d.Key)).ToDictionary(x => x.Key, x => x.Value);

            // The trend updater must return a TrendDataVm or null, otherwise the cast throws
            // before the chart is updated.
            var trendVm = (TrendDataVm)processData.TrendDataUpdater.Update(trendData, null);

            TrendChartViewModel.Update(resetTrend, errorCondition, trendVm, dateTime);
        }
    }
}
