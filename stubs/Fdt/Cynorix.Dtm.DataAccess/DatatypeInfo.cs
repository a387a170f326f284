// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.DataAccess
{

    /// <summary>The data type of a data item (empty: not given).</summary>
    [DataContract]
    public class DatatypeInfo
    {
    }
}
