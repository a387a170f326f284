/*
 * Pairs a copied request id and topic with a result payload and an error text, all set by the
 * constructor, so a receiver can match the reply to its request.
 */
using System;

using System.Runtime.Serialization;
using Cynorix.Dtm;

using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess.Messages
{
  [DataContract]
  public class CoreResponseMessage : DtmResponseMessage, ICoreResponseMessage
  {
    public CoreResponseMessage(Guid requestId, Topic topic, object payload, string error)
    {
      RequestId = requestId;
      Topic = topic;
      Payload = payload;
      Error = error;
    }

    [DataMember]
    public Guid RequestId { get; set; }

    [DataMember]
    public Topic Topic { get; set; }

    [DataMember]
    public object Payload { get; set; }

    /// <summary>
    /// Set next to Payload with no check, so either one may be null.
    /// </summary>
    [DataMember]
    public string Error { get; set; }
  }
}
