using System.Runtime.Serialization;
using Cynorix.Dtm;

using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess.Messages
{
  /// <summary>
  /// Only members marked DataMember are serialized across the user interface and core boundary; a
  /// new property needs the attribute too.
  /// </summary>
  [DataContract]
  public sealed class CoreDtmEventMessage : DtmEventMessage
  {
    /// <summary>
    /// A function id of -1 is the default when no UI function is bound to the event.
    /// </summary>
    public CoreDtmEventMessage(UiTopic topic, int functionId = -1)
    {
      Topic = topic;
      FunctionId = functionId;
    }

    /// <summary>
    /// The topic of the core event message.
    /// </summary>
    [DataMember]
    public UiTopic Topic { get; set; }

    /// <summary>
    /// The id of the UI function to be invoked.
    /// </summary>
    /// <remarks>
    /// Function Ids are not stable across sessions and can not be used by the UI programmatically in order to invoke specific functions.
    /// The function returned to the UI is encoded as HTML attribute value and it is decoded by the UI to invoke the right function.
    /// </remarks>
    [DataMember]
    public int FunctionId { get; set; }

    /// <summary>
    /// An optional payload attached to the the core event message.
    /// </summary>
    [DataMember]
    public object Payload { get; set; }
  }
}
