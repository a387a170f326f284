using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.TorteVo.Shared.Definitions;
using Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations;
using Telsarel.Dtm.TorteVo.Shared.Resources;

namespace Telsarel.Dtm.TorteVo.Shared
{
    /// <summary>
    /// Identification data is held in one static instance, so every IdentificationDataService
    /// shares the same device name, description and image path.
    /// </summary>
    public class IdentificationDataService : IIdentificationDataService
    {
        /// <summary>
        /// The interpreter device image path
        /// </summary>
        private readonly Uri _deviceImagePath;

        /// <summary>
        /// Contains the device identification data (labels and values).
        /// </summary>
        private static IdentificationData _deviceIdentificationData;

        /// <summary>
        /// Initializes static members of the <see cref="IdentificationDataService"/> class.
        /// </summary>
        static IdentificationDataService()
        {
            // Created once per type so that SetActiveDeviceName and GetIdentificationData read and
            // write the same object.
            _deviceIdentificationData = new IdentificationData();
        }

        /// <summary>
        /// Gets the identification data from the parameter access, that
        /// are used for displaying device identification device identification.
        /// This data is used in various ways in DTM (e.g. large identification on the
        /// device overview page, smaller identification group in device explorer).
        /// </summary>
        /// <param name="parameterAccess">The parameter access.</param>
        /// <returns>
        /// An object containing labels (or keys) and their mapped
        /// values, as well as additional information.
        /// </returns>
        public IdentificationData GetIdentificationData(IParameterAccess parameterAccess)
        {
            // The parameter access argument is not read here; description and image are refreshed
            // on every call and the device name set earlier is kept.
            _deviceIdentificationData.DeviceDescription = GeneratedResources.DeviceDescription;
            _deviceIdentificationData.DeviceImagePath = new Uri(@"pack://application:,,,/Telsarel.Dtm.TorteVo.Gui;component/Images/device.png").OriginalString;

            // The shared instance itself is returned, so callers that change it change what every
            // later caller sees.
            return _deviceIdentificationData;
        }

        /// <summary>
        /// The identification data reads no parameter, so none must be loaded first.
        /// </summary>
        public IEnumerable<string> RequiredParameters { get; } = new string[0];

        public void SetActiveDeviceName(string activeDeviceName)
        {
            // Overwrites the name for all service instances because the backing object is static.
            _deviceIdentificationData.DeviceName = activeDeviceName;
        }

        public string GetActiveDeviceName()
        {
            return _deviceIdentificationData.DeviceName;
        }

        /// <summary>
        /// Gets the label and value.
        /// </summary>
        /// <param name="parameterAccess">The parameter access.</param>
        /// <param name="parameterId">The parameter identifier.</param>
        /// <returns></returns>
        private static KeyValuePair<string, string> GetLabelAndValue(IParameterAccess parameterAccess, string parameterId)
        {
            // Only parameters that are ParameterCore can be read; other types fall through to the
            // empty result.
            ParameterCore parameterObject =
                parameterAccess.AllParameters.FirstOrDefault(parameter1 => parameter1.Id == parameterId) as ParameterCore;

            if (parameterObject != null)
            {
                // A parameter without a label or default value yields an empty string for that
                // part rather than failing.
                string key = parameterObject.HasProperty(ParameterPropertyId.Label)
                                 ? parameterObject.GetProperty<ResourceToken>(ParameterPropertyId.Label).ConstantValue
                                 : string.Empty;

                string value = parameterObject.HasProperty(ParameterPropertyId.DefaultValue)
                                   ? parameterObject.GetProperty<string>(ParameterPropertyId.DefaultValue)
                                   : string.Empty;

                return new KeyValuePair<string, string>(key, value);
            }

            // When no parameter matches, the default pair is returned, whose key and value are
            // both null.
            return new KeyValuePair<string, string>();
        }
    }
}
