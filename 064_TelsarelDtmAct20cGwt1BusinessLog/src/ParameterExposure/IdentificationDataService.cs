/*
 * Builds the identification data for the device from its DeviceTag parameter, filling the third
 * primary-area line with a localized label and the tag value.
 */
using System.Collections.Generic;
using SydaRio.DtmManager.Parameter.Model.Parameters;
using Parameter = SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Parameter.Types.Online;
using Telsarel.Dtm.Act20cGwt1.Shared.Resources;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.ParameterExposure
{
	/// <summary>
	/// Class that provides identification data for the current device.
	/// </summary>
	public class IdentificationDataService : IIdentificationDataService
	{
		/// <inheritdoc />
		public IdentificationData GetIdentificationData(IParameterAccess parameterAccess)
		{
			var result = new IdentificationData();

			// Casting through object bypasses compile-time type checks; a parameter that is not a
			// ParameterCore raises InvalidCastException here.
			var deviceTagParameter = (Parameter.ParameterCore)(object)parameterAccess.GetParameter("DeviceTag");
			// For a non-online parameter, or a null one, the result is returned with only its
			// default contents.
			if (deviceTagParameter is OnlineParameter)
			{
				var deviceTag = deviceTagParameter.GetProperty<string>(PropertyIds.Value);
				result.PrimaryAreaThirdLine = new KeyValuePair<string, string>(GeneratedResources.DeviceTag_Label, deviceTag);
			}

			return result;
		}

		/// <inheritdoc />
		public IEnumerable<string> RequiredParameters { get; } = new [] { "DeviceTag" };
	}
}
