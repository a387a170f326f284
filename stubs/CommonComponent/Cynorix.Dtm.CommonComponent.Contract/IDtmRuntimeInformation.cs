// Stand-in for Cynorix.Dtm.CommonComponent.Contract.IDtmRuntimeInformation, an interface of the DTM component runtime (only what the parts call).
using System;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;

namespace Cynorix.Dtm.CommonComponent.Contract
{
    public interface IDtmRuntimeInformation
    {
        Guid DtmSystemTag { get; }
        OnlineState DtmOnlineState { get; }
        string ActiveDeviceType { get; }
        string DtmSystemGuiLabel { get; }
        string DtmRootPath { get; }
        ITypeConfiguration GetDeviceType(string deviceType);
    }
}
