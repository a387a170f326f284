namespace Telsarel.Core.DataAccess.Messages
{
  using System;
  using Cynorix.Dtm;
  using Interfaces;
  using Shared;
  using System.Runtime.Serialization;

  /// <summary>
  /// Response message for method based communication between core and device or vice versa
  /// </summary>
  [DataContract]
  public class CoreResponseMessage : DtmResponseMessage, ICoreResponseMessage
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="CoreResponseMessage"/> class.
    /// </summary>
    /// <param name="requestId">The request identifier</param>
    /// <param name="topic">The request type</param>
    /// <param name="payload">The payload</param>
    /// <param name="error">The error</param>
    public CoreResponseMessage(Guid requestId, Topic topic, object payload, string error)
    {
      // This echoes the id of the request being answered; a mismatch leaves the response
      // unmatched.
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
    /// The error is stored as given; the constructor itself never checks it or clears the payload.
    /// </summary>
    [DataMember]
    public string Error { get; set; }
  }
}
