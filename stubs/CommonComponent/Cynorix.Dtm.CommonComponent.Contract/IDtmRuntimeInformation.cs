// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;

namespace Cynorix.Dtm.CommonComponent.Contract
{
    /// <summary>What the runtime knows about a running DTM instance.</summary>
    public interface IDtmRuntimeInformation
    {
        /// <summary>The id of the device type this instance was created for.</summary>
        Guid ActiveDeviceType { get; }

        ITypeConfiguration GetDeviceType(Guid deviceTypeId);
    }
}
