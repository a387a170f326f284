// Stand-in for Cynorix.Dtm.CommonComponent.Contract.IDtmRuntimeInformation, an interface of the DTM component runtime (only what the parts call).
using System;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Contract
{
    public interface IDtmRuntimeInformation
    {
        Guid DtmSystemTag { get; }
        OnlineState DtmOnlineState { get; }
        Guid ActiveDeviceType { get; }
        ITypeConfiguration GetDeviceType(Guid deviceTypeId);

        /// <summary>The name the frame shows for the instance.</summary>
        string DtmSystemGuiLabel { get; }

        IdentityInfo DtmIdentity { get; }

        DtmState DtmState { get; }

        /// <summary>The user logged in to the frame.</summary>
        UserInfo UserInfo { get; }

        string DtmRootPath { get; }
    }
}
