/*
 * Drives an analog-input gauge from measured readings. Update is called with each reading. When
 * the input range or measuring method differs from the previous call, it looks up the scale in the
 * average or RMS table and publishes a new GaugeSettings. It then sets needle visibility and the
 * current value. Both tables are fetched once in the constructor for the device type, and the
 * cached range and method keep scale rebuilds to actual changes.
 */
using System;
using System.Collections.Generic;
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations;

namespace Telsarel.Dtm.Act20cCM.Gui.ObserveUi
{
    internal class AnalogInputGaugeVm : ViewModelElement, IGaugeVm
    {
        private readonly IDictionary<int, RangeInfo> _rangeInfoLookupAvg;
        private readonly IDictionary<int, RangeInfo> _rangeInfoLookupRms;
        private AIMeasuringMethods _measuringMethod;
        /// <summary>
        /// -1 makes the first Update with any other range rebuild the scale, even when the
        /// measuring method still equals its default value.
        /// </summary>
        private int _range = -1;
        public AnalogInputGaugeVm(Guid deviceType)
        {
            _rangeInfoLookupAvg = ObserveDefinitions.GetRangeInfoLookup(deviceType, true);
            _rangeInfoLookupRms = ObserveDefinitions.GetRangeInfoLookup(deviceType, false);
        }

        public GaugeSettings GaugeSettings { get; private set; } = new GaugeSettings();

        public double CurrentValue { get; private set; }

        public bool NeedleIsVisible { get; private set; }

        public void Update(double currentValue, int inputRange, AIMeasuringMethods measuringMethod, bool valueOutOfRange)
        {
            if (_range != inputRange || _measuringMethod != measuringMethod)
            {
                _range = inputRange;
                _measuringMethod = measuringMethod;

                // Only TrueRMS selects the RMS table. An inputRange missing from the chosen table
                // makes the dictionary indexer throw KeyNotFoundException.
                var rangeInfo = measuringMethod == AIMeasuringMethods.TrueRMS ? _rangeInfoLookupRms[_range] : _rangeInfoLookupAvg[_range];
                var gaugeSetting = new GaugeSettings
                {
                    Maximum = rangeInfo.RangeEnd,
                    MajorIntervals = rangeInfo.MajorIntervals,
                    MinorIntervals = rangeInfo.MinorIntervals,
                    Minimum = rangeInfo.RangeStart,
                    MajorTickFormat = rangeInfo.RangeEnd >= 10.0 ? "N0" : "N1"
                };

                // The scale is padded by 19% of its span on each side. For example, a 4 to 20
                // range has a span of 16 and a pad of 3.04, giving extended limits 0.96 to 23.04.
                // A range end of 10 or more gets whole-number ticks ("N0"), and a smaller end gets
                // one decimal ("N1").
                var diffValue = ((gaugeSetting.Maximum - gaugeSetting.Minimum) * 0.19);
                gaugeSetting.ExtendedMinimum = gaugeSetting.Minimum - diffValue;
                gaugeSetting.ExtendedMaximum = gaugeSetting.Maximum + diffValue;

                GaugeSettings = gaugeSetting;

                InvokePropertyChanged(nameof(GaugeSettings));
            }

            // An out-of-range value hides the needle. Visibility is notified only when it changes,
            // whereas CurrentValue is notified on every call.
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
