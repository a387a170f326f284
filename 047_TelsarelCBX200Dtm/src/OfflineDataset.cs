namespace Telsarel.CBX200.Dtm
{
    using SydaRio.DtmManager.Parameter.Model;

    /// <summary>
    /// Serves as the base class for offline datasets.
    /// </summary>
    internal class OfflineDataset : OfflineParameterModel
    {
        private readonly DeviceModel _deviceModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="OfflineDataset" /> class.
        /// </summary>
        /// <param name="deviceModel">Device model of the device.</param>
        public OfflineDataset(DeviceModel deviceModel)
        {
            _deviceModel = deviceModel;
        }

        /// <summary>
        /// Configure the data structure of offline dataset.
        /// </summary>
        public void SetupParameters()
        {
            // The COM port name kept in the offline dataset; "COM5" is its default, read back as
            // "COMPortNumber" by the configuration UI handler.
            AddStringParameter("COMPortNumber", T("COM port"), "COM5", C(string.Empty), true);
            // Applied after the parameter is added so the new parameter starts with its default
            // value.
            ApplyDefaultValues();
        }
    }
}
