/*
 * Abstract model that sets up a bus mapping and creates BusMappingJobBase instances from read
 * requests, write requests and a working copy.
 */
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using System.Collections.ObjectModel;

namespace SydaRio.DtmManager.Communication
{
    public abstract class BusMappingModelBase
    {
        public abstract void SetupBusMapping();
        public abstract BusMappingJobBase CreateBusMappingJob(ReadOnlyCollection<ParameterReadRequest> parameterReadRequests, ReadOnlyCollection<ParameterWriteRequest> parameterWriteRequests, IWorkingCopy workingCopy);
    }
}
