namespace Telsarel.Core.DataAccess.Messages
{
  using Cynorix.Dtm;
  using Interfaces;
  using Shared;
  using System.Runtime.Serialization;

  /// <summary>
  /// Message for event based communication from device to core
  /// </summary>
  [DataContract]
  public sealed class CoreDtmEventMessage : DtmEventMessage
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="CoreDtmEventMessage"/> class.
    /// </summary>
    /// <param name="topic">The event type</param>
    /// <param name="functionId">The function identifier</param>
    public CoreDtmEventMessage(UiTopic topic, int functionId = -1)
    {
      // The function id defaults to -1 when the caller gives none, so a receiver can tell an event
      // that is tied to no function.
      Topic = topic;
      FunctionId = functionId;
    }

    [DataMember]
    public UiTopic Topic { get; set; }

    [DataMember]
    public int FunctionId { get; set; }

    /// <summary>
    /// The constructor does not set Payload, so it stays null unless the sender assigns it after
    /// construction.
    /// </summary>
    [DataMember]
    public object Payload { get; set; }
  }
}
