using Cynorix.Communication;
using Cynorix.Communication.Dnp3;
using Cynorix.Datatypes.Dnp3.Communication;
using System;
using System.Runtime.Serialization;

namespace Cynorix.Datatypes.Dnp3.Communication
{
    /// <summary>
    /// Carries only the base status and reference.
    /// </summary>
    [DataContract]
    public class Dnp3FileExecResponse : Dnp3TransactionResponse
    {
        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="communicationReference">A Guid representing an identifier for the asynchronous transaction.</param>
        public Dnp3FileExecResponse(Guid communicationReference)
            : base(communicationReference)
        {
        }
    }
}
