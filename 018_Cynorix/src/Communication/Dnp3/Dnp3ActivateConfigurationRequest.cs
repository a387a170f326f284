using System;
using System.Runtime.Serialization;

namespace Cynorix.Communication.Dnp3
{
    /// <summary>
    /// Attributes specific for a Dnp3ActivateConfigurationRequest message and its description.
    /// Specific for DNP3 DA Protocol.
    /// (This feature has not been clearly defined due to the lack of appropriate descriptions in the specification.
    /// This can lead to unpredictable or strange behavior.)
    /// </summary>
    /// <remarks>
    /// This Datatype describes a Dnp3ActivateConfigurationRequest.
    /// </remarks>
    [DataContract]
    public class Dnp3ActivateConfigurationRequest : Dnp3TransactionRequest
    {
        #region Constructors (2)

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="id">A string representing an identifier for the asynchronous transaction.</param>
        public Dnp3ActivateConfigurationRequest(String id) : base(id)
        {

        }

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="id">A string representing an identifier for the asynchronous transaction.</param>
        /// <param name="command">A string for specific commands to the device. DTM must use an empty string if not.</param>
        public Dnp3ActivateConfigurationRequest(String id, String command) : base(id)
        {
            // The command is stored as given and null is not turned into an empty string, so a
            // caller with no command must pass an empty string itself.
            this.Command = command;
        }

        #endregion Constructors

        #region Properties (1)

        /// <summary>
        /// This value is required when deserializing, but the one-argument constructor leaves it
        /// null, so a sender using that constructor must set it before sending.
        /// </summary>
        [DataMember(IsRequired = true)]
        public String Command { get; set; }

        #endregion Properties
    }
}
