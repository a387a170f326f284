// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.DataAccess
{

    /// <summary>Base of the values of data items.</summary>
    [DataContract]
    public abstract class DataValue
    {
        public abstract object Value { get; }
    }
}
