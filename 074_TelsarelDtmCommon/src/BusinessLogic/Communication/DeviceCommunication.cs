/*
 * Reads and writes a device's online parameters by taking a working copy of the model's online
 * dataset, queuing one read or write request per parameter on a CommunicationJob and running that
 * job synchronously to the end. A single ReaderWriterLockSlim guards the work: reads share the
 * read lock, while writes and HandleChangedParameters take the exclusive write lock.
 * HandleChangedParameters builds display descriptions of the changed parameters, commits the
 * caller's working copy and then writes through UnsafeWriteParametersToDevice, which repeats the
 * public write steps without locking. Unknown ids and parameters that cannot be read or written
 * are skipped, not reported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Frame.AuditTrail;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types.Online;


namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    /// <summary>
    /// Handles the Communication of the Dtm with the device, 
    /// e.g read out and write parameters of the device
    /// </summary>
    public class DeviceCommunication : IDeviceCommunication
    {
        private readonly DeviceModelBase _deviceModel;

        protected DeviceModelBase DeviceModel { get { return _deviceModel; } }

        /// <summary>
        /// Uses the default no-recursion policy, so a thread that holds the write lock cannot enter
        /// it again; that is why HandleChangedParameters calls the lock-free helper, because
        /// calling WriteParametersToDevice would throw LockRecursionException.
        /// </summary>
        readonly System.Threading.ReaderWriterLockSlim _readerWriterLock = new System.Threading.ReaderWriterLockSlim();

        public DeviceCommunication(DeviceModelBase deviceModel)
        {
            _deviceModel = deviceModel;
        }

        /// <summary>
        /// Read the specified parameters from the device and writes the read value to the online
        /// parameter
        /// </summary>
        /// <param name="parameterIds">The parameters ids fo the parameters that shall be read</param>
        public virtual IEnumerable<string> ReadParametersFromDevice(IEnumerable<string> parameterIds)
        {
            using (_readerWriterLock.Read())
            {
                // Checked after the read lock is taken; the using block still releases the lock
                // when this throws.
                if (parameterIds == null)
                {
                    throw new ArgumentNullException("parameterIds");
                }

                // The job is given this working copy; afterwards its validity is checked and its
                // CommittedParameterChanges are returned.
                var localWorkingCopy = new WorkingCopyWrapper(DeviceModel.OnlineDataset.CreateWorkingCopy(ValueSource.PhysicalDevice));

                var communicationJob = new CommunicationJob(DeviceModel, localWorkingCopy, DtmOperationExecutionType.SingleThreaded);
                
                foreach (string parameterId in parameterIds)
                {
                    var onlineValueParameter = localWorkingCopy.ParameterAccess.GetParameter(parameterId) as OnlineValueParameter;
                    // Ids that don't resolve to an OnlineValueParameter, or that aren't readable,
                    // are dropped silently; e.g. for "A" readable and "B" write-only, only "A" is
                    // requested, and with none left the job still runs with no requests.
                    if (onlineValueParameter != null && onlineValueParameter.IsReadable)
                    {
                        communicationJob.AddReadRequest(new ParameterReadRequest { ParameterId = parameterId });
                    }
                }

                // EndExecute blocks until the job finishes, so the read lock is held for the whole
                // device round trip.
                var asyncResult = communicationJob.BeginExecute(null, null, null);
                communicationJob.EndExecute(asyncResult);

                // Validity covers every parameter in the working copy, not only those requested;
                // the labels of all invalid online parameters are joined, e.g. "Invalid Parameter
                // - Flow, Pressure", both in the log and in the exception.
                if (!localWorkingCopy.AllParametersValid())
                {
                    var invalidParameterNames = string.Join(", ", localWorkingCopy.ParameterAccess.AllParameters.OfType<OnlineParameter>().Where(p => !p.IsValid).Select(p => p.Label.ConstantValue));
                    _deviceModel.DtmComponent.Logger.LogError(this, string.Format("Invalid Parameter - {0}", invalidParameterNames));
                    throw new ApplicationException(string.Format("Invalid Parameter - {0}", invalidParameterNames));
                }

                return localWorkingCopy.CommittedParameterChanges;
            }
        }

        /// <summary>
        /// Writes the specified parameters to the device
        /// </summary>
        /// <param name="parameterDescriptions">
        /// The parameter description containing the ids and - in case of enums - the values of the parameters 
        /// that should be written to the device</param>
        /// <param name="description">The description for the current set of changes</param>
        public virtual IEnumerable<string> WriteParametersToDevice(
            IList<ParameterDescription> parameterDescriptions,
            ResourceToken description)
        {
            using (_readerWriterLock.Write())
            {
                if (parameterDescriptions == null)
                {
                    throw new ArgumentNullException("parameterDescriptions");
                }

                var localWorkingCopy = DeviceModel.OnlineDataset.CreateWorkingCopy(ValueSource.Unspecified);

                // ToArray runs the filter once, so the set queued for writing and the names
                // returned are the same; e.g. X writable and Y read-only writes only X and returns
                // "X".
                var idsWithValues = parameterDescriptions.Where(s =>
                    {
                        var onlineValueParameter = localWorkingCopy.ParameterAccess.GetParameter(s.Name) as OnlineValueParameter;
                        return onlineValueParameter != null && onlineValueParameter.IsWriteable;
                    }).ToArray();

                // Unlike the read path, an empty or fully filtered input is an error, raised
                // before any communication starts.
                if (idsWithValues.Length == 0)
                {
                    throw new ArgumentException("None of the parameters is writable.", "parameterIds");
                }

                var communicationJob = new CommunicationJob(DeviceModel, localWorkingCopy, DtmOperationExecutionType.SingleThreaded, description);

                foreach (var description1 in idsWithValues)
                {
                    // Each request carries the whole description (id, value text, unit and label)
                    // as its original value.
                    communicationJob.AddWriteRequest(new ParameterWriteRequest { ParameterId = description1.Name, ParameterOriginalValue = description1 });
                }

                var asyncResult = communicationJob.BeginExecute(null, null, null);
                communicationJob.EndExecute(asyncResult);

                // Select is deferred but runs over the fixed array, so enumerating the result
                // after the lock is released reads no shared state.
                return idsWithValues.Select(s => s.Name);
            }
        }

        /// <summary>
        /// Processes the changes done by the local working copy and writes them to the physical device
        /// </summary>
        /// <param name="changedParameterIds">The list of the changed parameter ids</param>
        /// <param name="changedWorkingCopy">The local working copy</param>
        /// <param name="description">A description for the changes which will be displayed in the protocol</param>
        public virtual void HandleChangedParameters(IList<string> changedParameterIds, IWorkingCopy changedWorkingCopy, ResourceToken description)
        {
            using (_readerWriterLock.Write())
            {
                // Returns silently, without committing or writing, when no ids changed or any
                // parameter in the working copy is invalid; validity isn't checked when the list
                // is empty.
                if (changedParameterIds.Count > 0 &&
                    changedWorkingCopy.AllParametersValid())
                {
                    // Descriptions come from a fresh working copy of the online dataset and are
                    // built before the commit, then the commit, then the write.
                    var changedParameters = this.CreateParameterDescriptions(changedParameterIds);
                    changedWorkingCopy.CommitChanges();
                    // The returned names are discarded; if no changed parameter is writable the
                    // ArgumentException comes after the working copy has already been committed.
                    this.UnsafeWriteParametersToDevice(changedParameters, description);
                }
            }
        }

        /// <summary>
        /// Same steps as WriteParametersToDevice but with no locking; the caller must already hold
        /// the write lock, as HandleChangedParameters does.
        /// </summary>
        private IEnumerable<string> UnsafeWriteParametersToDevice(
           IList<ParameterDescription> parameterDescriptions,
           ResourceToken description)
        { 
            if (parameterDescriptions == null)
            {
                throw new ArgumentNullException("parameterDescriptions");
            }

            var localWorkingCopy = DeviceModel.OnlineDataset.CreateWorkingCopy(ValueSource.Unspecified);

            var idsWithValues = parameterDescriptions.Where(s =>
            {
                var onlineValueParameter = localWorkingCopy.ParameterAccess.GetParameter(s.Name) as OnlineValueParameter;
                return onlineValueParameter != null && onlineValueParameter.IsWriteable;
            }).ToArray();

            if (idsWithValues.Length == 0)
            {
                throw new ArgumentException("None of the parameters is writable.", "parameterIds");
            }

            var communicationJob = new CommunicationJob(DeviceModel, localWorkingCopy, DtmOperationExecutionType.SingleThreaded, description);

            foreach (var description1 in idsWithValues)
            {
                communicationJob.AddWriteRequest(new ParameterWriteRequest { ParameterId = description1.Name, ParameterOriginalValue = description1 });
            }

            var asyncResult = communicationJob.BeginExecute(null, null, null);
            communicationJob.EndExecute(asyncResult);

            return idsWithValues.Select(s => s.Name);
        }

        /// <summary>
        /// Creates the descriptions of the specified online parameters
        /// </summary>
        /// <param name="parameterIds">The ids of the parameters that shall be described</param>
        public IList<ParameterDescription> CreateParameterDescriptions(IEnumerable<string> parameterIds)
        {
            var parameterDescriptions = new List<ParameterDescription>();
            // Runs without taking the lock, and the working copy is made without naming a value
            // source.
            var localWorkingCopy = DeviceModel.OnlineDataset.CreateWorkingCopy();

            foreach (string parameterId in parameterIds)
            {
                var onlineValueParameter = localWorkingCopy.ParameterAccess.GetParameter(parameterId) as OnlineValueParameter;
                // Unknown ids are skipped, so the result can be shorter than the input; its order
                // follows the input.
                if (onlineValueParameter != null)
                {
                    var parameterDescription = this.CreateParameterDescription(onlineValueParameter);
                    parameterDescriptions.Add(parameterDescription);
                }
            }

            return parameterDescriptions;
        }

        private ParameterDescription CreateParameterDescription(OnlineValueParameter onlineParameter)
        {
            var parameterId = onlineParameter.Id;
            // A parameter whose value is insecure is described as "?" instead of by its value
            // text.
            var value = onlineParameter.IsInsecure ? "?" : onlineParameter.GetValue().ToString();
            // Unit and label tokens are translated through the model's resource provider; the
            // label is stored as the descriptor.
            var unit = DeviceModel.ResourceProvider.TranslateToken(onlineParameter.Unit);
            var label = DeviceModel.ResourceProvider.TranslateToken(onlineParameter.Label);
            return new ParameterDescription(parameterId, value, unit) { Descriptor = label };
        }
    }
}
