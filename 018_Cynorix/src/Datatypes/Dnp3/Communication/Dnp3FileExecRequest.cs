using Cynorix.Communication;
using Cynorix.Communication.Dnp3;
using System;
using Cynorix.Datatypes.Dnp3.Communication;
using System.Runtime.Serialization;

namespace Cynorix.Datatypes.Dnp3.Communication
{
    /// <summary>
    /// Command is not required and stays null unless it is assigned.
    /// </summary>
    [DataContract]
    public class Dnp3FileExecRequest : Dnp3TransactionRequest
    {
        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="id">A string representing an identifier for the asynchronous transaction.</param>
        public Dnp3FileExecRequest(String id)
            : base(id)
        {
        }

        /// <summary>
        /// Parameters for the command. In case of a simple command as define in the specification the parameter will be set to zero. Coding is vendor specific.
        /// </summary>
        [DataMember]
        public String Command { get; set; }
    }
}
