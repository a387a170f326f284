/*
 * Factory base whose subclasses create a protocol mapping job for a given device model.
 */
using SydaRio.DtmManager.FdtIntegration;

namespace SydaRio.DtmManager.Communication.Gateway
{
    public abstract class ProtocolMappingBase
    {
        protected ProtocolMappingBase()
        {}
        public abstract ProtocolMappingJobBase CreateProtocolMappingJob(DeviceModelBase deviceModel);
    }
}
