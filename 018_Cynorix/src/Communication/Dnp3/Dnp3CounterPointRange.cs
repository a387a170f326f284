/*
 * Counter point range with no extra members; string ranges derive from it.
 */
using System.Runtime.Serialization;

namespace Cynorix.Communication.Dnp3
{
    [DataContract]
    public class Dnp3CounterPointRange : Dnp3PointRange
    {
    }
}
