/*
 * Feeds an analog-output gauge. Update rebuilds the scale from the shared output range table only
 * when the range key changes, then always publishes the new value. The needle is always visible.
 */
using System.Collections.Generic;
using SydaRio.DtmManager.Gui.ViewModel;

namespace Telsarel.Dtm.Act20cCM.Gui.ObserveUi
{
    internal class AnalogOutputGaugeVm : ViewModelElement, IGaugeVm
    {
        /// <summary>
        /// Static, so the table reference is read once for the type and shared by all instances.
        /// </summary>
        private static readonly IDictionary<int, RangeInfo> RangeInfoLookup = ObserveDefinitions.OutputRangeInfoLookup;
        private int _outputRange = -1;

        public GaugeSettings GaugeSettings { get; private set; } = new GaugeSettings();

        public double CurrentValue { get; private set; }

        public bool NeedleIsVisible { get { return true; } }

        public void Update(double currentValue, int outputRange)
        {
            if (_outputRange != outputRange)
            {
                var gaugeSetting = new GaugeSettings();
                _outputRange = outputRange;

                var rangeInfo = RangeInfoLookup[_outputRange];
                gaugeSetting.Maximum = rangeInfo.RangeEnd;
                gaugeSetting.Minimum = rangeInfo.RangeStart;
                gaugeSetting.MinorIntervals = rangeInfo.MinorIntervals;
                gaugeSetting.MajorIntervals = rangeInfo.MajorIntervals;
                // Same 19% padding as the input gauge: a 0 to 20 range pads by 3.8, giving -3.8 to
                // 23.8.
                var diffValue = ((gaugeSetting.Maximum - gaugeSetting.Minimum) * 0.19);
                gaugeSetting.ExtendedMinimum = gaugeSetting.Minimum - diffValue;
                gaugeSetting.ExtendedMaximum = gaugeSetting.Maximum + diffValue;
                // Range key 4 gets one-decimal ticks; every other key gets whole numbers.
                gaugeSetting.MajorTickFormat = outputRange == 4 ? "N1" : "N0";

                GaugeSettings = gaugeSetting;

                InvokePropertyChanged(nameof(GaugeSettings));
            }

            CurrentValue = currentValue;
            InvokePropertyChanged(nameof(CurrentValue));
        }
    }
}
