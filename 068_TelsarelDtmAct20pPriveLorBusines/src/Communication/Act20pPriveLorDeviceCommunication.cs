/*
 * Wraps a plain DeviceCommunication for this device, switching the device into configuration mode
 * around every parameter write and adding AlarmWindow to any read that asks for AlarmTrip. A
 * ReaderWriterLockSlim lets reads run together while writes and change handling run alone.
 * HandleChangedParameters already holds the write lock and therefore writes through the
 * non-locking variant. Reads and writes go to the inner instance built in the constructor, not to
 * the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Fdt.Frame.AuditTrail;
using SydaRio.DtmManager.FdtIntegration;
using DeviceModelBase = Telsarel.Dtm.Common.BusinessLogic.DeviceModelBase;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types.Online;
using Telsarel.Dtm.Act20pPriveLor.Shared.Definitions;
using Telsarel.Dtm.Common.BusinessLogic.Communication;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Communication
{
    public partial class Act20pPriveLorDeviceCommunication : DeviceCommunication
    {
        private readonly DeviceCommunication _deviceCommunication;
        private readonly DeviceModelBase _deviceModel;
        /// <summary>
        /// Guards the device: Read() is taken for reads and Write() for writes and change handling,
        /// each released at the end of its using block.
        /// </summary>
        private readonly ReaderWriterLockSlim _readerWriterLock = new ReaderWriterLockSlim();

        public Act20pPriveLorDeviceCommunication(DeviceModelBase deviceModelBase)
            : base(deviceModelBase)
        {
            _deviceCommunication = new DeviceCommunication(deviceModelBase);
            _deviceModel = deviceModelBase;
        }

        public override IEnumerable<string> WriteParametersToDevice(IList<ParameterDescription> parameterDescriptions, ResourceToken description)
        {
            using (_readerWriterLock.Write())
            {
                // Configuration mode is turned on before the write and off after it, and the inner
                // call's result is returned unchanged.
                ConfigurePriveLorDeviceMode(Definitions.Act20pPriveLorSpecificSubFunctions.EnableDisableConfigurationMode, true);
                var writeParametersToDevice = _deviceCommunication.WriteParametersToDevice(parameterDescriptions, description);
                ConfigurePriveLorDeviceMode(Definitions.Act20pPriveLorSpecificSubFunctions.EnableDisableConfigurationMode, false);

                return writeParametersToDevice;
            }
        }

        /// <summary>
        /// Same sequence as WriteParametersToDevice without taking the lock; callers must already
        /// hold the write lock or otherwise keep other reads and writes out.
        /// </summary>
        public IEnumerable<string> WriteParametersToDeviceWithoutLock(IList<ParameterDescription> parameterDescriptions,
            ResourceToken description)
        {
            ConfigurePriveLorDeviceMode(Definitions.Act20pPriveLorSpecificSubFunctions.EnableDisableConfigurationMode, true);
            var writeParametersToDevice = _deviceCommunication.WriteParametersToDevice(parameterDescriptions, description);
            ConfigurePriveLorDeviceMode(Definitions.Act20pPriveLorSpecificSubFunctions.EnableDisableConfigurationMode, false);

            return writeParametersToDevice;
        }

        public override void HandleChangedParameters(IList<string> changedParameterIds, IWorkingCopy changedWorkingCopy, ResourceToken description)
        {
            using (_readerWriterLock.Write())
            {
                // The working copy is committed before the descriptions are built from the online
                // dataset, and it is committed whether or not the values are written.
                changedWorkingCopy.CommitChanges();
                var parameterDescriptions = CreateParameterDescriptions(changedParameterIds).ToList();

                // only send parameters, if changedParameterIds contains parameters and 
                // all parameters, which are marked as changed in working copy, contain valid values
                if (changedParameterIds.Count > 0 && changedWorkingCopy.AllParametersValid())
                {
                    // The locking overload would try to take the write lock a second time on this
                    // thread, which a ReaderWriterLockSlim with its default recursion policy does
                    // not allow.
                    WriteParametersToDeviceWithoutLock(parameterDescriptions, description);
                }
            }
        }

        // Read AlarmWindow with AlarmTrip.
        public override IEnumerable<string> ReadParametersFromDevice(IEnumerable<string> parameterIds)
        {
            using (_readerWriterLock.Read())
            {
                // Example: ["AlarmTrip", "AlarmWindow"] becomes ["AlarmTrip", "AlarmWindow",
                // "AlarmWindow"], and Distinct leaves each id once before the read.
                var enumerable = parameterIds.ToList();
                if (enumerable.Contains("AlarmTrip"))
                {
                    enumerable.Add("AlarmWindow");
                }
                return _deviceCommunication.ReadParametersFromDevice(enumerable.Distinct());
            }
        }

        public IList<ParameterDescription> CreateParameterDescriptions(IEnumerable<string> parameterIds)
        {
            var parameterDescriptions = new List<ParameterDescription>();
            // A new working copy of the online dataset is made on every call; ids that are missing
            // or are not online value parameters are skipped, and the rest keep their order.
            var workingCopy = DeviceModel.OnlineDataset.CreateWorkingCopy();

            foreach (var parameterId in parameterIds)
            {
                var parameter = workingCopy.ParameterAccess.GetParameter(parameterId) as OnlineValueParameter;
                if (parameter == null)
                {
                    continue;
                }

                var parameterDescription = CreateParameterDescription(parameter);
                parameterDescriptions.Add(parameterDescription);
            }

            return parameterDescriptions;
        }

        private ParameterDescription CreateParameterDescription(OnlineValueParameter onlineParameter)
        {
            var id = ((OnlineParameter)onlineParameter).Id;
            // An insecure value is shown as "?" instead of its text; unit and label are translated
            // through the model's resource provider.
            var value = onlineParameter.IsInsecure ? "?" : onlineParameter.GetValue().ToString();
            var unit = DeviceModel.ResourceProvider.TranslateToken(onlineParameter.Unit);
            var label = DeviceModel.ResourceProvider.TranslateToken(onlineParameter.Label);

            return new ParameterDescription(id, value, unit)
            {
                Descriptor = label
            };
        }
    }
}
