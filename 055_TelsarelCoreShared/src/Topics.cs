namespace Telsarel.Core.Shared
{
    public static class Topics
    {
        /// <summary>
        /// Each topic is identified by its string, so two topics with the same string would
        /// collide; keep every string unique.
        /// </summary>
        public static readonly Topic ReadOnlineDataTopic = new Topic("online.data.read.topic");
        public static readonly Topic ReadOfflineDataTopic = new Topic("offline.data.read.topic");
        public static readonly Topic ReadOnlineDeviceComparisonDataTopic = new Topic("online.data.compare.topic");
        public static readonly Topic WriteOnlineDataTopic = new Topic("online.data.write.topic");
        public static readonly Topic WriteOfflineDataTopic = new Topic("offline.data.write.topic");
        public static readonly Topic LoadDatasetFromDeviceTopic = new Topic("dataset.loadfromdevice.topic");
        public static readonly Topic StoreDatasetToDeviceTopic = new Topic("dataset.storetodevice.topic");
        /// <summary>
        /// The string is spelled "syncstatys" here, and publishers and subscribers must use exactly
        /// this text to match.
        /// </summary>
        public static readonly Topic ReadOfflineOnlineDataSyncStatusTopic = new Topic("offline.online.syncstatys.topic");
        public static readonly Topic GetChildDeviceAddressDataTopic = new Topic("childaddress.data.get.topic");
        public static readonly Topic ReadStationDataTopic = new Topic("stationdata.data.read.topic");
        public static readonly Topic ReadActiveDeviceTypeTopic = new Topic("activedevicetype.read.topic");
        public static readonly Topic GetChildDtmListTopic = new Topic("childlist.data.read.topic");
        public static readonly Topic SetChildDtmAddressTopic = new Topic("childlist.data.set.address.topic");
        public static readonly Topic ResetOfflineDataTopic = new Topic("offline.data.reset.topic");
    }
}
