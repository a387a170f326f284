namespace Telsarel.Core.Shared
{
    /// <summary>
    /// Names a kind of request between the UI functions and the device model; handlers match topics by Id.
    /// </summary>
    public class Topic
    {
        public Topic(string id)
        {
            Id = id;
        }

        public string Id { get; }

        public override string ToString() => Id;
    }
}
