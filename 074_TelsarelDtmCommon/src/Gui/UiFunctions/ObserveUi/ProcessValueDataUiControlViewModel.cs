/*
 * Turns raw parameter values into what a value-type process data tile shows. Each of the item's
 * four updaters receives only the parameters it lists. The main and detail results become strings,
 * the gauge updater fills GaugeVm in place, and the trend result is passed to the trend chart.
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
    public class ProcessValueDataUiControlViewModel : CoreNotifyPropertyChanged, IProcessDataUiControlViewModel
    {
        private string _detailValue;
        private IGaugeViewModel _gaugeVm;
        private string _mainValue;
        private string _title;
        private TrendChartViewModel _trendViewMdoel;

        public ProcessValueDataUiControlViewModel()
        {
            _trendViewMdoel = new TrendChartViewModel();
            // This tile uses a value gauge, which the gauge updater receives as its target and
            // updates directly.
            _gaugeVm = new ValueGaugeViewModel();
        }

        public IGaugeViewModel GaugeVm
        {
            get { return _gaugeVm; }
            set { OnPropertyChanged(ref _gaugeVm, value); }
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

        public void Update(IProcessDataUi processData, Dictionary<string, ParameterUiInfo> parameterUiInfos,
            DateTime dateTime, bool resetTrend, bool errorCondition)
        {
            // On reset, the existing trend points are cleared before any updater runs, and
            // resetTrend is still passed on to TrendChartViewModel.Update afterwards.
            if (resetTrend)
            {
                TrendChartViewModel.ProcessDataCollection.Clear();
            }

            // The updater sees only parameters named in its SourceParameterIds. With inputs {P1,
            // P2} and ids [P2, P9], it gets {P2}; an id with no matching input is simply absent.
            var linqUpdaterInput = parameterUiInfos.Where(d => processData.MainValueUpdater.SourceParameterIds.Contains(d.Key))
                .ToDictionary(x => x.Key, x => x.Value);

            MainValue = processData.MainValueUpdater.Update(linqUpdaterInput, null).ToString();

            var detailInput = parameterUiInfos.Where(d => processData.DetailValueUpdater.SourceParameterIds.Contains(d.Key))
                .ToDictionary(x => x.Key, x => x.Value);
            DetailValue = processData.DetailValueUpdater.Update(detailInput, null).ToString();


            var gaugeInput = parameterUiInfos.Where(d => processData.GaugeValueUpdater.SourceParameterIds.Contains(d.Key))
                .ToDictionary(x => x.Key, x => x.Value);
            // The gauge updater's return value is ignored; its result reaches the UI only through
            // changes to GaugeVm.
            processData.GaugeValueUpdater.Update(gaugeInput, GaugeVm);


            var trendInput = parameterUiInfos.Where(d => processData.TrendDataUpdater.SourceParameterIds.Contains(d.Key))
                .ToDictionary(x => x.Key, x => x.Value);
            // The trend updater must return a TrendDataVm, or this cast throws
            // InvalidCastException.
            var trendDataVm = (TrendDataVm) processData.TrendDataUpdater.Update(trendInput, null);
            TrendChartViewModel.Update(resetTrend, errorCondition,
                trendDataVm, dateTime);
        }
    }
}
