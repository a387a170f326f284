/*
 * Serializable point range that adds nothing to the inherited start, end and type.
 */
using System.Runtime.Serialization;

namespace Cynorix.Communication.Dnp3
{
    [DataContract]
    public class Dnp3BinaryPointRange : Dnp3PointRange
    {
    }
}
