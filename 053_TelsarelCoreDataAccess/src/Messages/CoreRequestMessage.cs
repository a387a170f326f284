/*
 * Carries a topic, an optional payload and the invoke id of an optional UI function. The
 * constructor gives each message a new RequestId, which a CoreResponseMessage can copy to match
 * the reply.
 */
using System;

using System.Runtime.Serialization;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;

using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess.Messages
{
  [DataContract]
  public class CoreRequestMessage : DtmRequestMessage, ICoreRequestMessage
  {
    public CoreRequestMessage(Topic topic, IUserInterfaceFunctionComponent functionComponent)
    {
      Topic = topic;
      // A null function component leaves FunctionInvokeId null, so the message is tied to no
      // function.
      if (functionComponent != null)
        FunctionInvokeId = functionComponent.Function.InvokeId;

      RequestId = Guid.NewGuid();
    }

    [DataMember]
    public Guid RequestId { get; set; }

    [DataMember]
    public Topic Topic { get; set; }

    /// <summary>
    /// The constructor does not set this, so it stays null until a caller assigns it.
    /// </summary>
    [DataMember]
    public object Payload { get; set; }

    [DataMember]
    public Guid? FunctionInvokeId { get; set; }
  }
}
