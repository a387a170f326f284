namespace Telsarel.Dtm.Act20cGwt1.Shared.Messages
{
    using System;
    using System.Runtime.Serialization;
    using Cynorix.Dtm;

    /// <summary>
    /// Message for firmware update requests
    /// </summary>
    [DataContract]
    public class FirmwareUpdateRequest : SydaRio.DtmManager.DtmUiMessages.RequestBase
    {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="invokeId">invoke id</param>
        /// <param name="command">command</param>
        /// <param name="data">data</param>
        public FirmwareUpdateRequest(Guid invokeId, FirmwareUpdateCommands command, string data)
            : base(invokeId)
        {
            // Command and Data are both marked IsRequired. A serialized request that lacks either
            // element fails to deserialize on the receiving side.
            this.Command = command;
            // The string is passed through unparsed. Its meaning depends on Command.
            this.Data = data;
        }
        /// <summary>
        /// Gets the firmware update command
        /// </summary>
        [DataMember(IsRequired = true)]
        public FirmwareUpdateCommands Command { get; private set; }

        /// <summary>
        /// Gets the data
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Data { get; private set; }
    }

    /// <summary>
    /// Message for firmware update responses
    /// </summary>
    [DataContract]
    public class FirmwareUpdateResponse : DtmResponseMessage
    {
        /// <summary>
        /// FirmwareUpdateCommand
        /// </summary>
        [DataMember(IsRequired = false)]
        public FirmwareUpdateCommands Command { get; set; }

        /// <summary>
        /// Gets or sets data
        /// </summary>
        [DataMember(IsRequired = false)]
        public string Data { get; set; }
    }
}
