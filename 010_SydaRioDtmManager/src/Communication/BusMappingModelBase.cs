/*
 * Abstract base with a setup step for the bus mapping and a factory that builds a
 * BusMappingJobBase from read requests, write requests and a working copy.
 */
namespace SydaRio.DtmManager.Communication
{
    using System.Collections.ObjectModel;

    using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;

    // Communication> parameter mapper
    public abstract class BusMappingModelBase
    {
        public abstract void SetupBusMapping();

        public abstract BusMappingJobBase CreateBusMappingJob(ReadOnlyCollection<ParameterReadRequest> parameterReadRequests, ReadOnlyCollection<ParameterWriteRequest> parameterWriteRequests, IWorkingCopy workingCopy);
    }
}
