/*
 * Keeps the identification data for the active device in one static field shared by every
 * instance. SetActiveDeviceName writes the device name into it and GetActiveDeviceName reads the
 * name back. GetIdentificationData fills in the description and the pack URI of the device image
 * before returning the shared data. GetLabelAndValue reads a parameter's label and stored value
 * through two fixed property ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using Telsarel.CBX200.Dtm.Shared;
using Telsarel.CBX200.Dtm.ParameterExposure;
using IdentificationData = Telsarel.Dtm.Common.BusinessLogic.ParameterExposure.IdentificationData;

namespace Telsarel.Dtm.TorteVo.Shared
{
    public class IdentificationDataService : IIdentificationDataService
    {
        /// <summary>
        /// Property ids read from a parameter: 4 for the label resource token and 14 for the stored
        /// value.
        /// </summary>
        const ushort LabelPropertyId = 4;
        const ushort StoredValuePropertyId = 14;

        /// <summary>
        /// Static, so every service instance reads and writes the same identification data.
        /// </summary>
        static IdentificationData
            _deviceIdentificationData;

        readonly Uri
            _deviceImagePath;

        static IdentificationDataService()
        {
            _deviceIdentificationData = default(IdentificationData);
        }

        #region IIdentificationDataService Members

        public string GetActiveDeviceName()
        {
            return _deviceIdentificationData.DeviceName;
        }

        public IdentificationData GetIdentificationData(IParameterAccess parameterAccess)
        {
            // Description and image path are set again on every call, so they always reflect the
            // current resource text.
            _deviceIdentificationData.DeviceDescription = CBX200TextResources.DeviceDescription;
            _deviceIdentificationData.DeviceImagePath = new Uri("pack://application:,,,/Telsarel.CBX200.Dtm.Gui;component/Resources/device.png").ToString();
            return _deviceIdentificationData;
        }

        public void SetActiveDeviceName(string activeDeviceName)
        {
            _deviceIdentificationData.DeviceName = activeDeviceName;
        }

        #endregion

        /// <summary>
        /// Takes the first parameter whose Id equals parameterId. If that parameter has a property,
        /// its label or value is read from it; a missing property gives an empty string. If no
        /// parameter matches, or the match is not a ParameterCore, the result is a default pair
        /// whose key and value are both null.
        /// </summary>
        static KeyValuePair<string, string> GetLabelAndValue(
            IParameterAccess parameterAccess,
            string parameterId)
        {
            var value = parameterAccess.AllParameters.FirstOrDefault(
                    parameter1 =>
                    parameter1.Id == parameterId) as ParameterCore;

            if (value != null)
            {
                string label = value.HasProperty(LabelPropertyId)
                    ? value.GetProperty<ResourceToken>(LabelPropertyId).ConstantValue
                    : string.Empty;

                string val = value.HasProperty(StoredValuePropertyId)
                    ? value.GetProperty<string>(StoredValuePropertyId)
                    : string.Empty;

                return new KeyValuePair<string, string>(label, val);
            }

            return new KeyValuePair<string, string>();
        }
    }
}
