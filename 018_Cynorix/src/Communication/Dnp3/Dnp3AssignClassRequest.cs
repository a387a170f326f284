using System;
using System.Runtime.Serialization;
using Cynorix.Datatypes;
using Cynorix.Dnp3;

namespace Cynorix.Communication.Dnp3
{
    /// <summary>
    /// Attributes specific for a Dnp3AssignClassRequest message and its description.
    /// Specific for DNP3 DA Protocol.
    /// </summary>
    /// <remarks>
    /// This Datatype describes a Dnp3AssignClassRequest.
    /// </remarks>
    [DataContract]
    public class Dnp3AssignClassRequest : Dnp3TransactionRequest
    {
        #region Properties (2)

        /// <summary>
        /// Class that has been assigned to the specified list of points.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Dnp3PointClass PointClass { get; set; }
        /// <summary>
        /// Holds a concrete range subtype, and that subtype selects which kind of points gets the
        /// class.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Dnp3PointRange PointRange { get; set; }

        #endregion Properties

        #region Constructors (2)

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="id">A string representing an identifier for the asynchronous transaction.</param>
        public Dnp3AssignClassRequest(String id)
            : base(id)
        {
        }

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="id">A string representing an identifier for the asynchronous transaction.</param>
        /// <param name="pointRange">A selected range of points targeted.</param>
        /// <param name="pointClass">The class you want to assign.</param>
        public Dnp3AssignClassRequest(String id, Dnp3PointRange pointRange, Dnp3PointClass pointClass)
            : base(id)
        {
            // Both values are stored as given, and neither is checked for null.
            this.PointClass = pointClass;
            this.PointRange = pointRange;
        }
        #endregion Constructors

    }
}
