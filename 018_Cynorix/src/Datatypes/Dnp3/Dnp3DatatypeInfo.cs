/*
 * Wraps one required Dnp3Datatype value for serialization; the parameterless constructor leaves it
 * at its default, while the other sets it.
 */
using System.Runtime.Serialization;
using Cynorix.Datatypes;

namespace Cynorix.Datatypes.Dnp3
{
    /// <summary>
    /// Information about the supported data type
    /// </summary>
    [DataContract]
    public class Dnp3DatatypeInfo : FdtDatatype<Dnp3DatatypeInfo>
    {
        #region Properties (1)

        [DataMember(IsRequired = true)]
        public Dnp3Datatype Datatype { get; set; }

        #endregion Properties

        #region Constructors (2)

        /// <summary>
        /// Lets a caller create the object first and assign Datatype later.
        /// </summary>
        public Dnp3DatatypeInfo() { }

        public Dnp3DatatypeInfo(Dnp3Datatype datatype)
        {
            this.Datatype = datatype;
        }

        #endregion Constructors
    }
}
