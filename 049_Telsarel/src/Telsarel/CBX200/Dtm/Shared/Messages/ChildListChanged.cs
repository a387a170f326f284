using Cynorix.Dtm;

namespace Telsarel.CBX200.Dtm.Shared.Messages
{
    /// <summary>
    /// Represents the Child DTMs list changed notification.
    /// </summary>
    public class ChildListChanged : DtmEventMessage
    {

    }
}
