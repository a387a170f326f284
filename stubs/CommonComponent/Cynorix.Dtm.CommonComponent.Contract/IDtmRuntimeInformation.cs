// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Fdt.UserInfo;

namespace Cynorix.Dtm.CommonComponent.Contract
{
    /// <summary>What the runtime knows about a running DTM instance.</summary>
    public interface IDtmRuntimeInformation
    {
        /// <summary>The id of the device type this instance was created for.</summary>
        Guid ActiveDeviceType { get; }

        ITypeConfiguration GetDeviceType(Guid deviceTypeId);

        Guid DtmSystemTag { get; }

        /// <summary>The name the frame shows for the instance.</summary>
        string DtmSystemGuiLabel { get; }

        IdentityInfo DtmIdentity { get; }

        OnlineState DtmOnlineState { get; }

        DtmState DtmState { get; }

        /// <summary>The user logged in to the frame.</summary>
        UserInfo UserInfo { get; }

        string DtmRootPath { get; }
    }
}
