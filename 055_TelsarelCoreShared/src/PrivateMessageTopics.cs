namespace Telsarel.Core.Shared
{
    public static class PrivateMessageTopics
    {
        /// <summary>
        /// Declared as Topic but built as a UiTopic.
        /// </summary>
        public static readonly Topic GetBusMappingInfoTopic = new UiTopic("busmapping.info.get.topic");
    }
}
