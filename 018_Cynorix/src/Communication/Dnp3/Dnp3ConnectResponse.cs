/*
 * Connect response that stores the communication reference passed to its constructor and leaves
 * all verification to the base ConnectResponse.
 */
using System;
using System.Runtime.Serialization;
using Cynorix.Datatypes;
using Cynorix.Dnp3;

namespace Cynorix.Communication.Dnp3
{
    [DataContract]
    public class Dnp3ConnectResponse : ConnectResponse
    {
        public override void Verify()
        {
            base.Verify();
        }

        #region Constructors (1)

        /// <summary>
        /// The reference goes to the inherited property; this is the only value the constructor
        /// sets.
        /// </summary>
        public Dnp3ConnectResponse(Guid communicationReference)
        {
            this.CommunicationReference = communicationReference;
        }
        #endregion Constructors
    }
}
