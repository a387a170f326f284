using System.Collections.Generic;
using Fdt.Frame.AuditTrail;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{

    /// <summary>
    /// Reads and writes parameters on the device and handles parameter changes in the working copy.
    /// </summary>
    public interface IDeviceCommunication
    {
        #region Methods

        /// <summary>
        /// Client initiated read service for reading of one or more parameters from a
        /// device. Function can initialize a communication commit, based on the
        /// communication features of the device.
        /// </summary>
        /// <param name="parameterIds">Parameter(s) which are to be read from the device</param>
        /// <returns>List of IDs of successfully read parameters; parameter IDs which are not contained
        /// in this list represent parameters that could not be read from the device</returns>
        IEnumerable<string> ReadParametersFromDevice(IEnumerable<string> parameterIds);

        /// <summary>
        /// Client initiated write service for writing of one or more parameters to a
        /// device. Function can initialize a communication commit, based on the
        /// communication features of the device.
        /// </summary>
        /// <param name="parameterDescriptions">Parameter(s) which are to be written to the device
        /// and must contain at least the parameter connection I (ASCII8) AKA-Name</param>
        /// <param name="description">Description of the task, executed by the communication process</param>
        IEnumerable<string> WriteParametersToDevice(IList<ParameterDescription> parameterDescriptions, ResourceToken description);

        /// <summary>
        /// Handles the changed parameters.
        /// </summary>
        /// <param name="changedParameterIds">Parameter(s) which are to be written to the device
        /// and must contain at least the parameter connection I (ASCII8) AKA-Name</param>
        /// <param name="changedWorkingCopy">The changed working copy model</param>
        /// <param name="description">Description of the task, executed by the communication process</param>
        void HandleChangedParameters(IList<string> changedParameterIds, IWorkingCopy changedWorkingCopy, ResourceToken description);
        #endregion Methods
    }
}
