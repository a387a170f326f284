/*
 * Abstract serializable base for DNP3 transaction requests that stores the given id and relies on
 * TransactionRequest for verification.
 */
using System.Runtime.Serialization;

namespace Cynorix.Communication.Dnp3
{
    [DataContract]
    public abstract class Dnp3TransactionRequest : TransactionRequest
    {
        protected Dnp3TransactionRequest(string id)
        {
            Id = id;
        }

        /// <summary>
        /// Adds no DNP3-specific checks, so validation is exactly the base Verify.
        /// </summary>
        public override void Verify()
        {
            base.Verify();
        }
    }
}
