/*
 * Specialises the IPv4 dependency handlers for parameters that exist in both an online and an
 * offline form. For the address, subnet mask and gateway values, the base core computation is
 * skipped, or for the address kept only for offline targets. In its place, a helper copies the
 * stored value back from the matching parameter access. The copy happens only when the assignment
 * mode has just switched to DynamicDHCP. The access objects come from two factories, chosen by the
 * target's concrete type.
 */
using System;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Parameter.Model.Parameters;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using System.Collections.Generic;
using Telsarel.Dtm.Act20cGwt1.Shared.Definitions.Enumerations;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Types.Offline;
using SydaRio.DtmManager.Parameter.Types.Online;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.Model
{
	class GwtDependencyImplementationFacade : DependencyImplementationFacade
	{
		/// <summary>
		/// Factories are invoked on every lookup, so each call uses whatever access object the
		/// factory returns at that moment.
		/// </summary>
		private readonly Func<IParameterAccess> _onlineParameterAccess;
		private readonly Func<IParameterAccess> _offlineParameterAccess;

		public GwtDependencyImplementationFacade(IDependencyImplementationCore dependencyImplementationCore,
				Func<IParameterAccess> onlineParameterAccess,
				Func<IParameterAccess> offlineParameterAccess)
			: base(dependencyImplementationCore)
		{
			_onlineParameterAccess = onlineParameterAccess;
			_offlineParameterAccess = offlineParameterAccess;
		}

		/// <summary>
		/// Online targets never receive the core-computed value. Offline targets get it first, and
		/// the helper may then overwrite it with the stored value.
		/// </summary>
		public override void Update_IPv4Address_Value(PropertyChangedInfo propertychangedinfo,
			IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
		{
			if (targetparameter is StringOfflineParameter)
				base.Update_IPv4Address_Value(propertychangedinfo, referencingparameters, targetparameter, targetpropertyid, state);

			UpdatePossiblyInvalidIpAddress(propertychangedinfo, referencingparameters, targetparameter);
		}

		/// <summary>
		/// The base gateway computation is bypassed completely, so this target's value changes only
		/// through the helper.
		/// </summary>
		public override void Update_IPv4DefaultGateway_Value(PropertyChangedInfo propertychangedinfo,
			IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
		{
			UpdatePossiblyInvalidIpAddress(propertychangedinfo, referencingparameters, targetparameter);
		}

		public override void Update_IPv4SubnetMask_Value(PropertyChangedInfo propertychangedinfo,
			IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
		{
			UpdatePossiblyInvalidIpAddress(propertychangedinfo, referencingparameters, targetparameter);
		}

		/// <summary>
		/// Writes a value only when all three conditions hold. The change came from
		/// "IPv4AddressAssignmentMode", the mode is now DynamicDHCP, and the target is currently
		/// Valid. For example, switching the mode to DynamicDHCP while the target is marked invalid
		/// leaves the target untouched.
		/// </summary>
		void UpdatePossiblyInvalidIpAddress(PropertyChangedInfo propertychangedinfo, IEnumerable<ParameterCore> referencingparameters, ParameterCore targetparameter)
		{
			IPv4AddressAssignmentModes assignMode =
						(IPv4AddressAssignmentModes)referencingparameters.GetParameterValue<int>("IPv4AddressAssignmentMode");

			var newValue = Result<string>.Empty;

			// Inactive parameters may be invalid and will revert to last valid value otherwise.
			// In this case, override the value with the parameter value from the device. This parameter
			// may have a property block template value assigned instead, which may be empty or null.
			if (propertychangedinfo.Parameter.Id == "IPv4AddressAssignmentMode" && assignMode == IPv4AddressAssignmentModes.DynamicDHCP
				&& targetparameter.GetProperty<bool>(ParameterProperty.Valid))
			{
				// The value is read by the target's own Id, from the online or offline access
				// matching the target's type.
				newValue = GetParameterAccess(targetparameter)
					.GetParameterValue<string>(targetparameter.Id);
			}

			// Same apply-and-disable step as the base handlers: a non-empty result sets Value,
			// then clears Enabled where present.
			if (newValue.ContainsValue)
			{
				targetparameter.SetProperty(ParameterProperty.Value, newValue.Value);
				if (targetparameter.HasProperty(ParameterProperty.Enabled))
				{
					targetparameter.SetProperty(ParameterProperty.Enabled, false);
				}
			}
		}

		/// <summary>
		/// Only StringOnlineParameter and StringOfflineParameter targets are supported; these are
		/// checked in that order.
		/// </summary>
		IParameterAccess GetParameterAccess(ParameterCore parameter)
		{
			if (parameter is StringOnlineParameter)
				return _onlineParameterAccess();
			if (parameter is StringOfflineParameter)
				return _offlineParameterAccess();

			// Any other parameter type ends the dependency update with this exception, but only
			// once the DynamicDHCP condition above has been met.
			throw new Exception("Can't get parameter access for given parameter.");
		}
	}
}
