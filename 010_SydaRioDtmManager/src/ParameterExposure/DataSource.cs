namespace SydaRio.DtmManager.ParameterExposure
{
    #region using
    using System.Runtime.Serialization;
    #endregion

    /// <summary>
    /// Gets the value source to know where teh parameter value have to comes from.
    /// </summary>
    [DataContract]
    public enum DataSource
    {
        /// <summary>
        /// The data source is the dataset of dtm application.
        /// </summary>
        [EnumMember]
        FromDataSet,
        
        /// <summary>
        /// The data source is the dtm device.
        /// </summary>
        [EnumMember]
        FromDevice,

        /// <summary>
        /// Later versions' names of the dataset and device values: PriveLor's factory passes FromDataSet for its
        /// offline page, which 074 checks as Offline, and the CM announces a restore as FromDevice to listeners
        /// of Online.
        /// </summary>
        Offline = FromDataSet,

        Online = FromDevice,

        [EnumMember]
        WorkingCopy,

        [EnumMember]
        Device,

        [EnumMember]
        DeviceDataInterface,

        /// <summary>
        /// The frame's system GUI (the data is shown for the frame, not for a DTM function).
        /// </summary>
        [EnumMember]
        SystemGui,

        /// <summary>
        /// The target device (the values as the device holds them).
        /// </summary>
        [EnumMember]
        TargetDevice,

        /// <summary>
        /// The DTM's own (offline) data.
        /// </summary>
        [EnumMember]
        Dtm,

        /// <summary>
        /// The device, or the frame's data set when the device is not reached.
        /// </summary>
        [EnumMember]
        DeviceOrFdt
    }
}
