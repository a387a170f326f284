/*
 * Turns raw parameter values into what an alarm-type process data tile shows. Update gives each of
 * the item's four updaters only the parameters it lists, then stores the main and detail results
 * as strings. The gauge updater writes into GaugeVm, and the trend result is handed to the trend
 * chart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.DtmUiMessages;
using Telsarel.Dtm.Common.Gui.Controls.Chart;
using Telsarel.Dtm.Common.Gui.Controls.Gauge;
using Telsarel.Dtm.Common.Gui.Controls;

namespace Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi
{
    public class ProcessAlarmDataUiControlViewModel : CoreNotifyPropertyChanged, IProcessDataUiControlViewModel
    {
        private string _detailValue;
        private IGaugeViewModel _gaugeVm;
        private string _mainValue;
        private string _title;
        private TrendChartViewModel _trendViewMdoel;
        private TrendChartViewModel _trendVm;
        private bool _visible;

        public ProcessAlarmDataUiControlViewModel()
        {
            _trendViewMdoel = new TrendChartViewModel();
            // The gauge is an alarm gauge; the gauge updater receives this instance as its target
            // and fills it in place.
            _gaugeVm = new AlarmGaugeViewModel();
        }

        /// <summary>
        ///     Determines, if the content of the process data is visible.
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set { OnPropertyChanged(ref _visible, value); }
        }

        public IGaugeViewModel GaugeVm
        {
            get { return _gaugeVm; }
            set { OnPropertyChanged(ref _gaugeVm, value); }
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

        public void Update(IProcessDataUi processData, Dictionary<string, ParameterUiInfo> parameterUiInfos,
            DateTime dateTime, bool resetTrend, bool errorCondition)
        {
            // Keeps only the entries whose key appears in the updater's SourceParameterIds. With
            // keys A, B and C and SourceParameterIds [B], the updater sees just {B}. ToDictionary
            // cannot hit duplicate keys because the source is already a dictionary.
            var linqUpdaterInput = parameterUiInfos.Where(d => processData.MainValueUpdater.SourceParameterIds.Contains(d.Key))
                .ToDictionary(x => x.Key, x => x.Value);

            // Text updaters get null as their target and return the value to show, which is stored
            // through ToString.
            MainValue = processData.MainValueUpdater.Update(linqUpdaterInput, null).ToString();
            
            var detailInput = parameterUiInfos.Where(d => processData.DetailValueUpdater.SourceParameterIds.Contains(d.Key))
                .ToDictionary(x => x.Key, x => x.Value);
            DetailValue = processData.DetailValueUpdater.Update(detailInput, null).ToString();

            
            var gaugeInput = parameterUiInfos.Where(d => processData.GaugeValueUpdater.SourceParameterIds.Contains(d.Key))
                .ToDictionary(x => x.Key, x => x.Value);
            // The return value is discarded; the gauge changes only through what the updater does
            // to the GaugeVm passed in.
            processData.GaugeValueUpdater.Update(gaugeInput, GaugeVm);

            
            var trendInput = parameterUiInfos.Where(d => processData.TrendDataUpdater.SourceParameterIds.Contains(d.Key))
                .ToDictionary(x => x.Key, x => x.Value);
            // The trend updater must return a TrendDataVm, or the cast throws
            // InvalidCastException.
            var trendDataVm = (TrendDataVm) processData.TrendDataUpdater.Update(trendInput, null);
            // No collection is cleared here, so resetting the trend is left entirely to
            // TrendChartViewModel.Update.
            TrendChartViewModel.Update(resetTrend, errorCondition,
                trendDataVm, dateTime);
        }
    }
}
