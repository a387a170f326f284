namespace Telsarel.Core.Shared
{
    /// <summary>
    /// A topic the device model sends to its user interfaces (notifications rather than requests).
    /// </summary>
    public class UiTopic : Topic
    {
        public UiTopic(string id) : base(id)
        {
        }
    }
}
