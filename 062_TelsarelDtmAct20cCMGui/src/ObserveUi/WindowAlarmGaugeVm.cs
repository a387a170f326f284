/*
 * View model for a gauge that shows an analog reading against a low and a high alarm window, each
 * with a hysteresis marker. The caller passes every setting to Update on each cycle. Update
 * compares them with the cached fields and rebuilds only the scale, bands or markers whose inputs
 * changed. Needle visibility and the current value are refreshed every time. A change of input
 * range or measuring method rebuilds the scale from the per-device range table and forces both
 * bands to be recomputed, because their outer edges depend on it. Band and marker objects are
 * created once and reused.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations;
using Telsarel.Dtm.Common.Gui.Controls.Gauge;

// ReSharper disable PossibleLossOfFraction
// ReSharper disable CompareOfFloatsByEqualityOperator

namespace Telsarel.Dtm.Act20cCM.Gui.ObserveUi
{
   internal class WindowAlarmGaugeVm : ViewModelElement, IRangeGaugeVm
   {
      private readonly IDictionary<int, RangeInfo> _rangeInfoLookupAvg;
      private readonly IDictionary<int, RangeInfo> _rangeInfoLookupRms;
      private readonly QualitativeRange _lowRange;
      private readonly QualitativeRange _highRange;
      private readonly QualitativeMarker _lowHysteresisMarker;
      private readonly QualitativeMarker _highHysteresisMarker;

      private AIMeasuringMethods _measuringMethod;
      private double _lowLimit;
      private double _lowHysteresis;
      private double _highLimit;
      private double _highHysteresis;
      private bool _lowIsActive;
      private bool _highIsActive;
      /// <summary>
      /// Starting at -1 means the first Update treats the range as changed for any other index.
      /// That builds GaugeSettings before the band edges read it.
      /// </summary>
      private int _range = -1;

      public WindowAlarmGaugeVm(Guid deviceType, Color rangeColor)
      {
         _rangeInfoLookupAvg = ObserveDefinitions.GetRangeInfoLookup(deviceType, true);
         _rangeInfoLookupRms = ObserveDefinitions.GetRangeInfoLookup(deviceType, false);

         _lowRange = new QualitativeRange {Color = rangeColor, IsActive = false, IsVisible = true, RegionName = "Low"};
         _highRange = new QualitativeRange {Color = rangeColor, IsActive = false, IsVisible = true, RegionName = "High"};

         QualitativeRanges = new QualitativeRanges {_lowRange, _highRange};

         // Markers are created here but are not shown until Update adds them for an active side.
         _lowHysteresisMarker = new QualitativeMarker { Color = rangeColor, IsActive = true, IsVisible = true, MarkerName = "Low Hysteresis" };
         _highHysteresisMarker = new QualitativeMarker { Color = rangeColor, IsActive = true, IsVisible = true, MarkerName = "High Hysteresis" };

         QualitativeMarkers = new QualitativeMarkers();
      }

      public GaugeSettings GaugeSettings { get; private set; }
      public double CurrentValue { get; private set; }
      public QualitativeRanges QualitativeRanges { get; private set; }
      public QualitativeMarkers QualitativeMarkers { get; private set; }
      public bool NeedleIsVisible { get; private set; }

      public void Update(double currentValue, int inputRange,
         AIMeasuringMethods measuringMethod,
         double lowLimit, double lowHysteresis, bool lowIsActive,
         double highLimit, double highHysteresis, bool highIsActive,
         bool valueOutOfRange)
      {
         // A change of range or measuring method invalidates the scale, and with it the outer
         // edges of both bands.
         bool dataHasChanged = _range != inputRange || _measuringMethod != measuringMethod;
         // This is computed before the fields are overwritten below, so it compares against the
         // previous call.
         bool markerStateChanged = _lowIsActive != lowIsActive || _highIsActive != highIsActive;

         bool rangesHaveChanged = false;
         bool newMarkers = false;

         if (dataHasChanged)
         {
            rangesHaveChanged = true;
            _range = inputRange;
            _measuringMethod = measuringMethod;
            // The dictionary indexer throws KeyNotFoundException if the range index is missing
            // from the selected table.
            RangeInfo rangeInfo = measuringMethod == AIMeasuringMethods.TrueRMS ? _rangeInfoLookupRms[_range] : _rangeInfoLookupAvg[_range];
            // 19% of the span is added beyond each end. For example, a range of 0 to 20 gives -3.8
            // to 23.8.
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
         }

         var updatedMarkers = new QualitativeMarkers();
         // Floats are compared exactly, so any difference in the low limit or hysteresis
         // recomputes the low band. A scale change also recomputes it, because the band starts at
         // the extended minimum.
         if (lowLimit != _lowLimit || lowHysteresis != _lowHysteresis || lowIsActive != _lowIsActive || dataHasChanged)
         {
            rangesHaveChanged = true;
            _lowLimit = lowLimit;
            _lowHysteresis = lowHysteresis;
            _lowIsActive = lowIsActive;
            _lowRange.Minimum = GaugeSettings.ExtendedMinimum;
            _lowRange.Maximum = _lowLimit;
            _lowRange.IsActive = _lowIsActive;

            if (_lowIsActive)
            {
               newMarkers = true;
               // Hysteresis is a percentage of the limit, placed above the low limit. For example,
               // limit 4 with 5% gives 4 + |4*5/100| = 4.2. Math.Abs keeps the marker above a
               // negative limit too: -4 gives -3.8.
               _lowHysteresisMarker.Value = _lowLimit + Math.Abs(_lowLimit * _lowHysteresis/100);
            }
         }

         if (highLimit != _highLimit || highHysteresis != _highHysteresis || highIsActive != _highIsActive || dataHasChanged)
         {
            rangesHaveChanged = true;
            _highLimit = highLimit;
            _highHysteresis = highHysteresis;
            _highIsActive = highIsActive;
            _highRange.Minimum = _highLimit;
            _highRange.Maximum = GaugeSettings.ExtendedMaximum;
            _highRange.IsActive = _highIsActive;

            if (_highIsActive)
            {
               newMarkers = true;
               // This mirrors the low side. For example, limit 16 with 5% gives 16 - 0.8 = 15.2,
               // so the marker sits at or below the limit.
               _highHysteresisMarker.Value = _highLimit - Math.Abs(_highLimit * _highHysteresis / 100);
            }
         }

         // The marker list is rebuilt from the active flags on every call. It is only published
         // when a flag changed or a marker value was recomputed.
         if (_lowIsActive)
            updatedMarkers.Add(_lowHysteresisMarker);
         if (_highIsActive)
            updatedMarkers.Add(_highHysteresisMarker);

         if (rangesHaveChanged)
         {
            // Both bands are always included. An inactive band stays visible, with IsActive false.
            var updatedRanges = new QualitativeRanges { _lowRange, _highRange };
            QualitativeRanges = updatedRanges;
            InvokePropertyChanged(nameof(QualitativeRanges));
         }

         if (markerStateChanged || newMarkers)
         {
            QualitativeMarkers = updatedMarkers;
            InvokePropertyChanged(nameof(QualitativeMarkers));
         }

         // The needle notification fires only when visibility changes, whereas CurrentValue
         // notifies on every call.
         UpdateNeedleVisibility(!valueOutOfRange);

         CurrentValue = currentValue;
         InvokePropertyChanged(nameof(CurrentValue));
      }

      private void UpdateNeedleVisibility(bool needleIsVisible)
      {
         if (NeedleIsVisible != needleIsVisible)
         {
            NeedleIsVisible = needleIsVisible;
            InvokePropertyChanged(nameof(NeedleIsVisible));
         }
      }
   }
}
