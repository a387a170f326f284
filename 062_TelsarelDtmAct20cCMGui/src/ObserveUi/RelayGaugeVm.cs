/*
 * View model for a gauge that shows an analog input reading together with the alarm bands that
 * switch a relay. Each Update call takes one ObserveData snapshot and copies the relevant fields
 * into private state. The gauge scale and the bands are rebuilt only when one of those fields
 * changed. Needle visibility and the current value are refreshed on every call. The scale comes
 * from a per-device range table, chosen by measuring method and input range index. The three band
 * objects are created once and reused, so each rebuild only gives them new limits.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations;
using Telsarel.Dtm.Act20cCM.Shared.Messages;
using Telsarel.Dtm.Common.Gui.Controls.Gauge;

// ReSharper disable PossibleLossOfFraction

namespace Telsarel.Dtm.Act20cCM.Gui.ObserveUi
{
   internal class RelayGaugeVm : ViewModelElement, IRangeGaugeVm
   {
      private static readonly Color RangeColor = Color.FromRgb(255, 208, 0);

      /// <summary>
      /// Range tables keyed by input range index. The Avg table is fetched with true and the Rms
      /// table with false.
      /// </summary>
      private readonly IDictionary<int, RangeInfo> _rangeInfoLookupAvg;
      private readonly IDictionary<int, RangeInfo> _rangeInfoLookupRms;

      private readonly QualitativeRange _lowRange;
      private readonly QualitativeRange _highRange;
      private readonly QualitativeRange _middleRange;

      private AIMeasuringMethods _measuringMethod;
      private double _lowLimit;
      private double _highLimit;
      private bool _isActive;
      private RelayModes _relayMode;
      private bool _hasLowRange;
      private bool _hasHighRange;
      /// <summary>
      /// Starting at -1 means the first Update sees a range change for any other index, so the
      /// scale gets built.
      /// </summary>
      private int _range = -1;

      public RelayGaugeVm(Guid deviceType)
      {
         _rangeInfoLookupAvg = ObserveDefinitions.GetRangeInfoLookup(deviceType, true);
         _rangeInfoLookupRms = ObserveDefinitions.GetRangeInfoLookup(deviceType, false);

         _lowRange = new QualitativeRange { Color = RangeColor, IsActive = false, IsVisible = false };
         _middleRange = new QualitativeRange { Color = RangeColor, IsActive = false, IsVisible = false };
         _highRange = new QualitativeRange { Color = RangeColor, IsActive = false, IsVisible = false };

         // All three bands start hidden. UpdateRangesAndMarkers later replaces this collection
         // with only the bands that apply.
         QualitativeRanges = new QualitativeRanges {_lowRange, _middleRange, _highRange};
         // This collection stays empty, because this class never adds markers.
         QualitativeMarkers = new QualitativeMarkers();
      }

      public GaugeSettings GaugeSettings { get; private set; }
      public double CurrentValue { get; private set; }
      public QualitativeRanges QualitativeRanges { get; private set; }
      public QualitativeMarkers QualitativeMarkers { get; private set; }
      public bool NeedleIsVisible { get; private set; }

      /// <summary>
      /// Private state and the scale are updated before the needle and value notifications fire, so
      /// a bound view gets the new scale before the new reading.
      /// </summary>
      public void Update(ObserveData observeData)
      {
         if (UpdatePrivateData(observeData))
            UpdateRangesAndMarkers();

         UpdateNeedleVisibility(!observeData.AnalogInputOutOfRange);

         CurrentValue = observeData.AnalogInputValue;
         InvokePropertyChanged(nameof(CurrentValue));
      }

      /// <summary>
      /// Uses Equals on the old value, so doubles are compared exactly: a limit moving from 10.0 to
      /// 10.000001 counts as a change.
      /// </summary>
      private static bool Update<T>(ref T variable, T newValue)
      {
         var oldValue = variable;
         variable = newValue;
         return !oldValue.Equals(newValue);
      }

      private void UpdateNeedleVisibility(bool needleIsVisible)
      {
         if (NeedleIsVisible != needleIsVisible)
         {
            NeedleIsVisible = needleIsVisible;
            InvokePropertyChanged(nameof(NeedleIsVisible));
         }
      }

      private bool UpdatePrivateData(ObserveData observeData)
      {
         bool isUpdated = false;
         // Each comparison uses |= rather than ||, so every field is still assigned after an
         // earlier one has reported a change.
         isUpdated |= Update(ref _range, observeData.AnalogInputRange);
         isUpdated |= Update(ref _measuringMethod, observeData.AnalogInputMeasuringMethod);
         isUpdated |= Update(ref _isActive, observeData.RelayStatus);
         isUpdated |= Update(ref _relayMode, observeData.RelayMode);
         // A low band exists if either the low or the low-low alarm drives the relay. The high
         // side follows the same rule.
         isUpdated |= Update(ref _hasLowRange, observeData.LowLimitAlarmRelayEnable || observeData.LowLowLimitAlarmRelayEnable);
         isUpdated |= Update(ref _hasHighRange, observeData.HighLimitAlarmRelayEnable || observeData.HighHighLimitAlarmRelayEnable);
         // The low alarm takes priority over low-low when both are enabled. For example, low at 4
         // and low-low at 2 gives 4. When no low alarm is enabled, the previous limit is kept but
         // not used.
         if (_hasLowRange)
            isUpdated |= Update(ref _lowLimit, observeData.LowLimitAlarmRelayEnable ? observeData.AlarmsLowLimit : observeData.AlarmsLowLowLimit);
         if (_hasHighRange)
            isUpdated |= Update(ref _highLimit, observeData.HighLimitAlarmRelayEnable ? observeData.AlarmsHighLimit : observeData.AlarmsHighHighLimit);

         return isUpdated;
      }

      private void UpdateRangesAndMarkers()
      {
         // The dictionary indexer throws KeyNotFoundException if the range index is missing from
         // the table for the current method.
         RangeInfo rangeInfo = _measuringMethod == AIMeasuringMethods.TrueRMS ? _rangeInfoLookupRms[_range] : _rangeInfoLookupAvg[_range];
         // The scale extends by 19% of the span beyond each end. For example, a range of 0 to 10
         // gives an extended scale of -1.9 to 11.9.
         double extendedValueFrame = (rangeInfo.RangeEnd - rangeInfo.RangeStart) * 0.19;
         GaugeSettings = new GaugeSettings
         {
            Maximum = rangeInfo.RangeEnd,
            Minimum = rangeInfo.RangeStart,
            MajorIntervals = rangeInfo.MajorIntervals,
            ExtendedMinimum = rangeInfo.RangeStart - extendedValueFrame,
            ExtendedMaximum = rangeInfo.RangeEnd + extendedValueFrame
         };

         InvokePropertyChanged(nameof(GaugeSettings));

         // A new collection gives the binding a new reference. Bands for an alarm side that is
         // disabled are left out of it.
         var newRanges = new QualitativeRanges();

         if (_hasLowRange)
         {
            _lowRange.Minimum = GaugeSettings.ExtendedMinimum;
            _lowRange.Maximum = _lowLimit;
            // The bands shown are where the relay is energized: beyond the limits when it is
            // energized on alarm, between them when it is de-energized on alarm.
            _lowRange.IsVisible = _relayMode == RelayModes.EnergizedOnAlarm;
            _lowRange.IsActive = _isActive;
            newRanges.Add(_lowRange);
         }


         // With no low or high limit, the middle band reaches the extended edge of the scale on
         // that side.
         _middleRange.Minimum = _hasLowRange ? _lowLimit : GaugeSettings.ExtendedMinimum;
         _middleRange.Maximum = _hasHighRange ? _highLimit : GaugeSettings.ExtendedMaximum;
         _middleRange.IsVisible = _relayMode == RelayModes.DeenergizedOnAlarm;
         // Every band takes the relay status as IsActive, so they all highlight together while the
         // relay is on.
         _middleRange.IsActive = _isActive;
         newRanges.Add(_middleRange);

         if (_hasHighRange)
         {
            _highRange.Minimum = _highLimit;
            _highRange.Maximum = GaugeSettings.ExtendedMaximum;
            _highRange.IsVisible = _relayMode == RelayModes.EnergizedOnAlarm;
            _highRange.IsActive = _isActive;
            newRanges.Add(_highRange);
         }

         QualitativeRanges = newRanges;
         InvokePropertyChanged(nameof(QualitativeRanges));
      }
   }
}
