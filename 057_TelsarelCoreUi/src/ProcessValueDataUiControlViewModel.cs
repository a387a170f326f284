/*
 * Bindable view model for a numeric process value panel. Update reads one CoreDataProperty
 * directly, formats its value with the unit, and computes where the value sits between the item's
 * Min and Max as a percentage. It then feeds the same min, max and value into the gauge and into a
 * new TrendDataVm for the trend chart.
 */
using System;
using System.Globalization;
using Telsarel.Core.DataAccess;
using Telsarel.Core.Shared;
using Telsarel.Core.Ui.Interfaces;
using Telsarel.Core.Ui.Properties;
using Telsarel.Core.Ui.ViewModels;

namespace Telsarel.Core.Ui
{
	public class ProcessValueDataUiControlViewModel : CoreNotifyPropertyChanged, IProcessDataUiControlViewModel
	{

		private string _detailValue;
		private ValueGaugeViewModel _gaugeVm;
		private string _mainValue;
		private string _title;
		private TrendChartViewModel _trendViewMdoel;
		private string _name;


		public ProcessValueDataUiControlViewModel()
		{

			_trendViewMdoel = new TrendChartViewModel();
			_gaugeVm = new ValueGaugeViewModel();

		}

		public ValueGaugeViewModel GaugeVm
		{
			get { return _gaugeVm; }
			set { OnPropertyChanged(ref _gaugeVm, value, nameof(GaugeVm)); }
		}

		public TrendChartViewModel TrendChartViewModel
		{
			get { return _trendViewMdoel; }
			set { OnPropertyChanged(ref _trendViewMdoel, value, nameof(TrendChartViewModel)); }
		}

		public string Name
		{
			get { return _name; }
			set { OnPropertyChanged(ref _name, value, nameof(Name)); }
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

		public void Update(CoreDataProperty cdp, DateTime dateTime, bool resetTrend, bool errorCondition)
		{
			// In the error case the value is still shown, but with a '?' prefix, so 12.5 with unit
			// bar becomes "?12.5 bar".
			if (!errorCondition)
			{
				MainValue = cdp.Value + " " + cdp.DataItem.Unit;
			}
			else
			{
				MainValue = "?" + cdp.Value + " " + cdp.DataItem.Unit;
			}

			// Value, Min and Max must convert to float; a non-numeric value throws here, after
			// MainValue has already been set.
			var value = Convert.ToSingle(cdp.Value);
			var min = Convert.ToSingle(cdp.DataItem.Min);
			var max = Convert.ToSingle(cdp.DataItem.Max);

			if (errorCondition)
			{
				DetailValue = Resources.ObserveUiInPercent + "?";
			}
			else
			{
				// Percentage of the span, rounded to two decimals: value 30 with min 10 and max 50
				// gives (20 / 40) * 100 = 50.
				var relativeGaugeValue = System.Math.Round((((value - min) / (max - min)) * 100), 2);

				// Values outside Min..Max are reported as "< 0" or "> 100" rather than as a
				// number.
				if (relativeGaugeValue < 0)
				{
					DetailValue = Resources.ObserveUiInPercent + "< 0";
				}
				else if (relativeGaugeValue > 100)
				{
					DetailValue = Resources.ObserveUiInPercent + "> 100";
				}
				else
				{
					DetailValue = Resources.ObserveUiInPercent + relativeGaugeValue.ToString(CultureInfo.CurrentUICulture);
				}
			}

			// The gauge is updated in the error case too, with the raw value.
			GaugeVm.Update(min, max, 0.1f, 1, value);

			// A fresh TrendDataVm is built on every call, and the chart receives resetTrend and
			// errorCondition unchanged.
			var trendData = new TrendDataVm();
			trendData.Update(min, max, 0.1f, 1, value, cdp.DataItem.Unit);
			TrendChartViewModel.Update(resetTrend, errorCondition, trendData, dateTime);
		}
	}
}
