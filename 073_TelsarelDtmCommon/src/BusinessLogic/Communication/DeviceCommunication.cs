/*
 * Reads or writes named device parameters by building a CommunicationJob over a new working copy
 * of the online dataset, queuing one request per eligible parameter, then starting the job and
 * waiting for it. The job uses the bus mapping model, communication provider and DTM component of
 * the device model. Ids that are unknown, that do not resolve to an OnlineValueParameter, or whose
 * parameter is not writeable (for writes) or readable (for reads) are skipped without error. The
 * overload taking a caller-supplied working copy always throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cynorix.Communication;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.Communication.Modbus.CommunicationStack;
using SydaRio.DtmManager.DataDirectory;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types.Online;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    public class DeviceCommunication : IDeviceCommunication
    {
        private readonly DeviceModelBase _deviceModel;

        public DeviceCommunication(DeviceModelBase deviceModel)
        {
            _deviceModel = deviceModel;
        }

        protected DeviceModelBase DeviceModel
        {
            get { return _deviceModel; }
        }

        /// <summary>
        /// Writes the given parameters to the device.
        /// </summary>
        /// <param name="parameterIds">The parameter IDs.</param>
        public void WriteParametersToDevice(IEnumerable<string> parameterIds)
        {
            if (parameterIds == null)
            {
                throw new ArgumentNullException("parameterIds");
            }

            // A new working copy is created on each call and handed to the job, so separate calls
            // do not share one copy.
            IWorkingCopy workingCopy = DeviceModel.OnlineDataset.CreateWorkingCopy();
            CommunicationJob job = new CommunicationJob(DeviceModel.BusMappingModel, DeviceModel.CommunicationProvider, workingCopy, DeviceModel.DtmComponent);

            foreach (string parameterId in parameterIds)
            {
                OnlineValueParameter parameter = workingCopy.ParameterAccess.GetParameter(parameterId) as OnlineValueParameter;

                // The as-cast yields null for unknown ids and for parameters of other types, so
                // these are dropped together with read-only parameters.
                if (parameter != null && parameter.IsWriteable)
                {
                    job.AddWriteRequest(new ParameterWriteRequest { ParameterId = parameterId });
                }
            }

            // Calling EndExecute straight after BeginExecute blocks the caller until the job
            // finishes; the job still runs even if no request was queued.
            var result = job.BeginExecute(null, null, null);
            job.EndExecute(result);
        }




        /// <summary>
        /// Always throws NotSupportedException; callers must use the single-argument overload.
        /// </summary>
        public void WriteParametersToDevice(IEnumerable<string> parameterIds, IWorkingCopy onlineWorkingCopy)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reads the given parameters from the device.
        /// </summary>
        /// <param name="parameterIds">The parameter IDs.</param>
        public void ReadParametersFromDevice(IEnumerable<string> parameterIds)
        {
            if (parameterIds == null)
            {
                throw new ArgumentNullException("parameterIds");
            }

            IWorkingCopy workingCopy = DeviceModel.OnlineDataset.CreateWorkingCopy();
            CommunicationJob job = new CommunicationJob(DeviceModel.BusMappingModel, DeviceModel.CommunicationProvider, workingCopy, DeviceModel.DtmComponent);

            foreach (string parameterId in parameterIds)
            {
                OnlineValueParameter parameter = workingCopy.ParameterAccess.GetParameter(parameterId) as OnlineValueParameter;

                // Same filter as for writes, but on IsReadable: write-only or unknown parameters
                // get no read request.
                if (parameter != null && parameter.IsReadable)
                {
                    job.AddReadRequest(new ParameterReadRequest { ParameterId = parameterId });
                }
            }

            var result = job.BeginExecute(null, null, null);
            job.EndExecute(result);
        }
    }
}
