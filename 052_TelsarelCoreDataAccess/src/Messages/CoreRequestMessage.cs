namespace Telsarel.Core.DataAccess.Messages
{
  using System;
  using Cynorix.Dtm;
  using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
  using Interfaces;
  using Shared;
  using System.Runtime.Serialization;

  /// <summary>
  /// Request message for method based communication between core and device or vice versa
  /// </summary>
  [DataContract]
  public class CoreRequestMessage : DtmRequestMessage, ICoreRequestMessage
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="CoreRequestMessage"/> class.
    /// </summary>
    /// <param name="topic">The request type</param>
    /// <param name="functionComponent">The function component</param>
    public CoreRequestMessage(Topic topic, IUserInterfaceFunctionComponent functionComponent)
    {
      // The function component must not be null here, because its Function is read straight away.
      Topic = topic;
      FunctionInvokeId = functionComponent.Function.InvokeId;
      // Each request gets a fresh Guid, which lets a response be matched to its request through
      // RequestId.
      RequestId = Guid.NewGuid();
    }

    [DataMember]
    public Guid RequestId { get; set; }

    [DataMember]
    public Topic Topic { get; set; }

    /// <summary>
    /// Payload is declared as object, so whatever is assigned must be serialisable by the data
    /// contract serializer at send time.
    /// </summary>
    [DataMember]
    public object Payload { get; set; }

    [DataMember]
    public Guid FunctionInvokeId { get; set; }
  }
}
