/*
 * Extends communication with a way to pass on a device type check result.
 */
using Cynorix.Dtm;

namespace Telsarel.Dtm.Common.TapApm.TapDtmComponent
{
    public interface IParentCommunicationAsync : ICommunicationAsync
    {
        void SetDeviceTypeCheckResult(DeviceTypeCheckResult checkResult);
    }
}
