// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System;

namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{

    /// <summary>Marks the class the runtime creates as a DTM's device model (business logic).</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class DtmDeviceModelAttribute : Attribute
    {
    }
}
