/*
 * Keeps the display state of the observe screen for one device type. The constructor builds six
 * gauge view models once. UpdateData copies the text fields of an ObserveData message into string
 * properties, passes the numeric values to each gauge, and then raises one change notification.
 * The view binds to the gauges through read-only properties typed as IGaugeVm or IRangeGaugeVm, so
 * it never depends on the concrete gauge classes. Each getter returns the same instance that
 * UpdateData changes in place.
 */
using System;
using DevExpress.Xpf.Gauges;
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations;
using Telsarel.Dtm.Act20cCM.Shared.Messages;
using Telsarel.Dtm.Common.Gui.Controls.Gauge;

namespace Telsarel.Dtm.Act20cCM.Gui.ObserveUi
{
    internal class CmObserveScreenVm : ViewModelElement
    {
        /// <summary>
        /// The gauges are created only in the constructor and are never replaced. Bindings made
        /// once against the gauge properties therefore stay valid for the whole life of this view
        /// model.
        /// </summary>
        private readonly AnalogInputGaugeVm _analogInputGaugeVm;
        private readonly DeviceMonitoringGaugeVm _deviceMonitoringGauge;
        private readonly WindowAlarmGaugeVm _highHighLowLowAlarmGauge;
        private readonly WindowAlarmGaugeVm _highLowAlarmGauge;
        private readonly RelayGaugeVm _relayGauge;
        private readonly AnalogOutputGaugeVm _analogOutputGauge;

        /// <summary>
        /// Initializes a new instance of the <see cref="CmObserveScreenVm"/> class.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        public CmObserveScreenVm(Guid deviceType)
        {
            _analogInputGaugeVm = new AnalogInputGaugeVm(deviceType);
            _deviceMonitoringGauge = new DeviceMonitoringGaugeVm(deviceType);

            // Both alarm windows use the same class and differ only in color: red for the
            // LowLow/HighHigh pair and dark orange for the Low/High pair.
            _highHighLowLowAlarmGauge = new WindowAlarmGaugeVm(deviceType, System.Windows.Media.Colors.Red);
            _highLowAlarmGauge = new WindowAlarmGaugeVm(deviceType, System.Windows.Media.Colors.DarkOrange);

            _relayGauge = new RelayGaugeVm(deviceType);

            // The output gauge is the only one built without the device type. Its scale comes from
            // AnalogOutputRange on each update.
            _analogOutputGauge = new AnalogOutputGaugeVm();
        }

        /// <summary>
        /// The text properties hold the message strings unchanged. Their private setters raise no
        /// notification, so the view sees new values only after the notification at the end of
        /// UpdateData.
        /// </summary>
        public string AnalogInputMainValue { get; private set; }

        public string AnalogInputState { get; private set; }

        public string MonitoringMainValue { get; private set; }

        public string AlarmsMainValue { get; private set; }

        public string RelayOutputMainValue { get; private set; }

        public string AnalogOutputMainValue { get; private set; }

        public string AnalogInputInPercent { get; private set; }

        public string MonitoringStartsCount { get; private set; }

        public string MonitoringTimer { get; private set; }

        public string AlarmsHighCount { get; private set; }

        public string AlarmsLowCount { get; private set; }

        public string AlarmsHighMax { get; private set; }

        public string AlarmsLowMin { get; private set; }

        public string AnalogOutputInPercent { get; private set; }

        // Gauges
        public IGaugeVm AnalogInputGaugeVm
        {
            get
            {
                return _analogInputGaugeVm;
            }
        }

        public IRangeGaugeVm DeviceMonitoringGauge
        {
            get { return _deviceMonitoringGauge; }
        }

        public IRangeGaugeVm HighHighLowLowAlarmGauge
        {
            get { return _highHighLowLowAlarmGauge; }
        }

        public IRangeGaugeVm HighLowAlarmGauge
        {
            get { return _highLowAlarmGauge; }
        }

        public IRangeGaugeVm RelayGauge
        {
            get { return _relayGauge; }
        }

        public IGaugeVm AnalogOutputGauge
        {
            get { return _analogOutputGauge;
            }
        }

        /// <summary>
        /// observeData is dereferenced at once and must not be null. The text is copied first and
        /// the gauges are updated afterwards. The four gauges driven by the analog input all
        /// receive the same value, range, measuring method and out-of-range flag. Each of them also
        /// receives its own limits.
        /// </summary>
        public void UpdateData(ObserveData observeData)
        {
            AnalogInputMainValue = observeData.AnalogInputMainValue;
            AnalogInputState = observeData.AnalogInputState;
            MonitoringMainValue = observeData.MonitoringMainValue;
            AlarmsMainValue = observeData.AlarmsMainValue;
            RelayOutputMainValue = observeData.RelayOutputMainValue;
            AnalogOutputMainValue = observeData.AnalogOutputMainValue;
            AnalogInputInPercent = observeData.AnalogInputInPercent;
            MonitoringStartsCount = observeData.MonitoringStartsCount;
            MonitoringTimer = observeData.MonitoringTimer;
            AlarmsHighCount = observeData.AlarmsHighCount;
            AlarmsLowCount = observeData.AlarmsLowCount;
            AlarmsHighMax = observeData.AlarmsHighMax;
            AlarmsLowMin = observeData.AlarmsLowMin;
            AnalogOutputInPercent = observeData.AnalogOutputInPercent;

            _analogInputGaugeVm.Update(observeData.AnalogInputValue, observeData.AnalogInputRange, observeData.AnalogInputMeasuringMethod, observeData.AnalogInputOutOfRange);
            // The monitoring gauge also receives the threshold, the hysteresis and the active
            // flag, which set its zone and its marker.
            _deviceMonitoringGauge.Update(observeData.AnalogInputValue, observeData.AnalogInputRange, observeData.AnalogInputMeasuringMethod, observeData.DeviceMonitoringThreshold, observeData.DeviceMonitoringHysteresis, observeData.DeviceMonitoringIsActive, observeData.AnalogInputOutOfRange);
            // The arguments come in two triples, low side first and then high side, each triple
            // being limit, hysteresis and status. The next call uses the same layout for the
            // Low/High window.
            _highHighLowLowAlarmGauge.Update(observeData.AnalogInputValue, observeData.AnalogInputRange, observeData.AnalogInputMeasuringMethod, observeData.AlarmsLowLowLimit, observeData.AlarmsLowLowHysteresis, observeData.AlarmsLowLowStatus, observeData.AlarmsHighHighLimit, observeData.AlarmsHighHighHysteresis, observeData.AlarmsHighHighStatus, observeData.AnalogInputOutOfRange);
            _highLowAlarmGauge.Update(observeData.AnalogInputValue, observeData.AnalogInputRange, observeData.AnalogInputMeasuringMethod, observeData.AlarmsLowLimit, observeData.AlarmsLowHysteresis, observeData.AlarmsLowStatus, observeData.AlarmsHighLimit, observeData.AlarmsHighHysteresis, observeData.AlarmsHighStatus, observeData.AnalogInputOutOfRange);
            // The relay gauge is the only one that receives the whole message instead of selected
            // fields.
            _relayGauge.Update(observeData);
            _analogOutputGauge.Update(observeData.AnalogOutputValue, observeData.AnalogOutputRange);

            // The auto-properties above do not notify, so this single call has to cover all of
            // them. In WPF an empty property name tells bindings to re-read every property.
            InvokePropertyChanged(string.Empty); //update all properties
        }
    }
}
