// Stand-in for the DTM component runtime's DtmDeviceModelAttribute: marks the class the runtime creates as a DTM's
// device model (business logic).
using System;

namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class DtmDeviceModelAttribute : Attribute
    {
    }
}
