/*
 * Builds the identification data shown for the device. The name comes from the active device
 * type's configuration, the description from generated resources, the image from the GUI assembly,
 * and the third line from the label and value of the DeviceTag parameter. RequiredParameters names
 * the parameters a caller reads from the device before asking for this data.
 */
using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Model.Types.Common;
using System;
using Cynorix.Dtm.CommonComponent.Contract;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Act20pPriveLor.Shared.Resources;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.ParameterExposure
{
    public class IdentificationDataService : IIdentificationDataService
    {
        #region Implementation of IIdentificationDataService

        /// <summary>
        /// Only DeviceTag is required; it is the same parameter that fills PrimaryAreaThirdLine.
        /// </summary>
        public IEnumerable<string> RequiredParameters { get; } = new [] {  "DeviceTag"};

        private readonly IDtmComponent _dtmComponent;

        public IdentificationDataService(IDtmComponent dtmComponent)
        {
            _dtmComponent = dtmComponent;
        }

        /// <summary>The identification data of the DTM's own component.</summary>
        public IdentificationData GetIdentificationData(IParameterAccess parameterAccess)
        {
            return GetIdentificationData(parameterAccess, _dtmComponent);
        }

        /// <summary>
        /// The device name comes from the device type that is looked up by the runtime's active
        /// device type id.
        /// </summary>
        public IdentificationData GetIdentificationData(IParameterAccess parameterAccess, IDtmComponent dtmComponent)
        {
            var retVal = new IdentificationData();
            var deviceGuid = dtmComponent.RuntimeInformation.ActiveDeviceType;
            var deviceConfiguration = dtmComponent.RuntimeInformation.GetDeviceType(deviceGuid);
            retVal.DeviceName = deviceConfiguration.Identity.Name;
            retVal.DeviceDescription = GeneratedResources.DeviceDescription;
            // The image path is a WPF pack URI to a resource in the GUI assembly, returned as a
            // string.
            retVal.DeviceImagePath = new Uri(@"pack://application:,,,/Telsarel.Dtm.Act20pPriveLor.Gui;component/Images/device.png").ToString();
            retVal.PrimaryAreaThirdLine = GetLabelAndValue(parameterAccess, "DeviceTag");
            return retVal;
        }

        /// <summary>
        /// Finds the first parameter with a matching Id. If none exists, or it is not a
        /// ParameterCore, a default pair with null key and null value is returned. A found
        /// parameter without a Label or Value property gets an empty string in that slot; for
        /// example, a tag with no label yields an empty label paired with the tag value.
        /// </summary>
        private static KeyValuePair<string, string> GetLabelAndValue(IParameterAccess parameterAccess, string parameterId)
        {
            // ReSharper disable SuspiciousTypeConversion.Global
            var parameter = parameterAccess.AllParameters.FirstOrDefault(parameter1 => parameter1.Id == parameterId) as ParameterCore;

            if (parameter != null)
            {
                var label = parameter.HasProperty(SydaRio.DtmManager.Parameter.Types.Core.PropertyIds.Label)
                    ? parameter.GetProperty<SydaRio.DtmManager.Globalization.ResourceToken>(SydaRio.DtmManager.Parameter.Types.Core.PropertyIds.Label).ConstantValue
                    : string.Empty;
                var value = parameter.HasProperty(SydaRio.DtmManager.Parameter.Types.Core.PropertyIds.Value)
                    ? parameter.GetProperty<string>(SydaRio.DtmManager.Parameter.Types.Core.PropertyIds.Value)
                    : string.Empty;

                return new KeyValuePair<string, string>(label, value);
            }

            return new KeyValuePair<string, string>();
            // ReSharper restore SuspiciousTypeConversion.Global
        }

        #endregion
    }
}
