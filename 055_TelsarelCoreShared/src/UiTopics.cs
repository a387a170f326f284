namespace Telsarel.Core.Shared
{
    /// <summary>
    /// These topics use UiTopic rather than Topic, which keeps UI notifications apart from the data
    /// topics.
    /// </summary>
    public static class UiTopics
    {
        public static readonly UiTopic DatasetLoadedFromDeviceTopic = new UiTopic("dataset.loadedfromdevice.topic");
        public static readonly UiTopic DatasetStoredToDeviceTopic = new UiTopic("dataset.storedtodevice.topic");
        public static readonly UiTopic ConnectionOnlineTopic = new UiTopic("connection.online.topic");
        public static readonly UiTopic ConnectionOfflineTopic = new UiTopic("connection.offline.topic");
        public static readonly UiTopic ConnectionDisturbTopic = new UiTopic("connection.disturb.topic");
        public static readonly UiTopic SetParameterSummaryStateTopic = new UiTopic("setparametersummarystate.topic");
        public static readonly UiTopic ModifiedInDeviceTopic = new UiTopic("modified.indevice.topic");

    }
}
