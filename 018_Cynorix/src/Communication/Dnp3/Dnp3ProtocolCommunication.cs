namespace Cynorix.Communication.Dnp3
{
	using System;
	using System.Runtime.Serialization;
	using System.Runtime.Serialization;
	using Fdt;
	using Cynorix.Datatypes;

	/// <summary>
	/// Datatype to support the unsubscribe response failure case
	/// </summary>
    [DataContract]
    public class Dnp3UnsubscribeResponse : UnsubscribeResponse
    {
        /// <summary>
        /// Adds no checks of its own; verification is entirely the base class's.
        /// </summary>
        public override void Verify()
        {
            base.Verify();
        }
    }

	/// <summary>
	/// Datatype for a message that aborts a communication
	/// </summary>
    [DataContract]
    public class Dnp3AbortMessage : AbortMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="communicationRef">The communication reference to abort</param>
        /// <param name="details">The details of the abort</param>
        public Dnp3AbortMessage( Guid communicationRef, FdtList<AbortDetails> details )
        {
            // Both values are stored as passed, with no null check on details here.
            this.CommunicationReference = communicationRef;
            this.Details = details;
        }

        /// <summary>
        /// Only the base verification runs, so any rules on the reference or details come from
        /// AbortMessage.
        /// </summary>
        public override void Verify()
        {
            base.Verify();
        }
    }
}
