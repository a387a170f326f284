/*
 * Bindable view model for an alarm process-data panel. Update takes an IProcessDataUi with four
 * Updater objects and the latest parameter values, hands each updater only the parameters whose
 * ids it lists, and pushes the results into MainValue, DetailValue, the gauge view model and the
 * trend chart. Every property setter goes through OnPropertyChanged so the bound view refreshes.
 */
using System;
using System.Linq;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Ui.Interfaces;
using Telsarel.Core.Ui.ViewModels;

namespace Telsarel.Core.Ui

{
	public class ProcessAlarmDataUiControlViewModel : CoreNotifyPropertyChanged
	{
		private string _detailValue;
		private IGaugeViewModel _gaugeVm;
		private string _mainValue;
		private string _title;
		/// <summary>
		/// Backing field for TrendChartViewModel, created in the constructor so Update has a chart
		/// to feed before anything assigns one.
		/// </summary>
		private TrendChartViewModel _trendViewMdoel;
		private TrendChartViewModel _trendVm;
		private bool _visible;

		public ProcessAlarmDataUiControlViewModel()
		{
			_trendViewMdoel = new TrendChartViewModel();
			// The gauge starts as an AlarmGaugeViewModel; the property is typed as
			// IGaugeViewModel, so any other gauge implementation can be assigned.
			_gaugeVm = new AlarmGaugeViewModel();
		}
		public bool Visible
		{
			get { return _visible; }
			set { OnPropertyChanged(ref _visible, value, nameof(Visible)); }
		}

		public IGaugeViewModel GaugeVm
		{
			get { return _gaugeVm; }
			set { OnPropertyChanged(ref _gaugeVm, value, nameof(GaugeVm)); }
		}

		public string Title
		{
			get { return _title; }
			set { OnPropertyChanged(ref _title, value, nameof(Title)); }
		}

		public string MainValue
		{
			get { return _mainValue; }
			set { OnPropertyChanged(ref _mainValue, value, nameof(MainValue)); }
		}

		public string DetailValue
		{
			get { return _detailValue; }
			set { OnPropertyChanged(ref _detailValue, value, nameof(DetailValue)); }
		}

		public TrendChartViewModel TrendChartViewModel
		{
			get { return _trendViewMdoel; }
			set { OnPropertyChanged(ref _trendViewMdoel, value, nameof(TrendChartViewModel)); }
		}

		/// <summary>
		/// ParameterDetails is filtered once per updater by key, so each updater receives a
		/// dictionary holding just its SourceParameterIds, and ids that have no detail entry are
		/// simply absent.
		/// </summary>
		public void Update(IProcessDataUi processData, ICoreParameterDataIdValue parameterUiInfos, DateTime dateTime, bool resetTrend, bool errorCondition)
		{
			//Update Main Value
			var mainValue = parameterUiInfos.ParameterDetails.Where(x => processData.MainValueUpdater.SourceParameterIds.Contains(x.Key)).ToDictionary(x => x.Key, x => x.Value);

			// The main value updater gets no target object, and its result must be non-null
			// because it is shown through ToString.
			MainValue = processData.MainValueUpdater.Update(mainValue, null).ToString();

			//Update Detail Value
			var detailValue = parameterUiInfos.ParameterDetails.Where(d => processData.DetailValueUpdater.SourceParameterIds.Contains(d.Key)).ToDictionary(x => x.Key, x => x.Value);
			DetailValue = processData.DetailValueUpdater.Update(detailValue, null).ToString();

			//Update Gauge Value
			var gaugeValue = parameterUiInfos.ParameterDetails.Where(d => processData.GaugeValueUpdater.SourceParameterIds.Contains(d.Key)).ToDictionary(x => x.Key, x => x.Value);
			// Unlike the text values, the gauge updater writes into GaugeVm itself, so its return
			// value is not used.
			processData.GaugeValueUpdater.Update(gaugeValue, GaugeVm);

			//Update Trend
			var trendValue = parameterUiInfos.ParameterDetails.Where(d => processData.TrendDataUpdater.SourceParameterIds.Contains(d.Key)).ToDictionary(x => x.Key, x => x.Value);
			// The trend updater must return a TrendDataVm or null; any other type throws on this
			// cast.
			var trendData = (TrendDataVm)processData.TrendDataUpdater.Update(trendValue, null);
			TrendChartViewModel.Update(resetTrend, errorCondition, trendData, dateTime);
		}
	}
}
