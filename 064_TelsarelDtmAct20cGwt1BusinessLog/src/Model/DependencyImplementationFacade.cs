/*
 * Recomputes the visibility and value of IPv4 address, subnet mask and gateway parameters when a
 * parameter they depend on changes. Each handler reads the integer "IPv4AddressAssignmentMode"
 * from the referencing parameters, and sometimes one address string, and passes them to the
 * injected core, which computes the result. If the core returns a value, the handler writes it to
 * the target's Visible or Value property. If the target has an Enabled property, the handler then
 * sets it to false. Value handlers also pass a change-info wrapper built from the state object and
 * the change event, and dispose it after writing.
 */
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Parameter.Model.Parameters;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using System.Collections.Generic;
using Telsarel.Dtm.Act20cGwt1.Shared.Definitions.Enumerations;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Model;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.Model
{
	class DependencyImplementationFacade : IDependencyImplementationFacade
	{
		/// <summary>
		/// Does all value computation; this class only gathers the inputs and applies whatever
		/// result the core returns.
		/// </summary>
		private readonly IDependencyImplementationCore _dependencyImplementationCore;

		public DependencyImplementationFacade(IDependencyImplementationCore dependencyImplementationCore)
		{
			_dependencyImplementationCore = dependencyImplementationCore;
		}

		/// <summary>
		/// The Visible handlers share one shape: mode in, Result&lt;bool&gt; out. For example, if
		/// the core returns false, Visible becomes false and Enabled, if present, is cleared.
		/// </summary>
		public virtual void Update_IPv4Address_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
		{
			// The cast converts the stored int directly with no range check, so an int that is not
			// a defined mode still reaches the core as an enum value.
			Result<bool> newValue =
				_dependencyImplementationCore.Update_IPv4Address_Visible((IPv4AddressAssignmentModes)referencingparameters.GetParameterValue<int>("IPv4AddressAssignmentMode"));

			// An empty result leaves the target completely untouched, including its Enabled
			// property.
			if (newValue.ContainsValue)
			{
				targetparameter.SetProperty((ushort)ParameterProperty.Visible, newValue.Value);
				// Enabled is written only on parameters that define it. It is forced to false
				// whenever a value is applied, even when Visible has just been set to true.
				if (targetparameter.HasProperty((ushort)ParameterProperty.Enabled))
				{
					targetparameter.SetProperty((ushort)ParameterProperty.Enabled, false);
				}
			}
		}
		/// <summary>
		/// The state object must be a ChangeInfo or null, otherwise the cast throws
		/// InvalidCastException. The wrapper lives until the end of the using block, so it is still
		/// open while the target properties are written.
		/// </summary>
		public virtual void Update_IPv4Address_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
		{
			using (var changeInfo = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
			{
				// The address value is computed from the mode and the ActiveIPv4Address.
				// Update_ActiveIPv4Address_Value reads these two parameters the other way round.
				Result<string> newValue =
					_dependencyImplementationCore.Update_IPv4Address_Value(
					(IPv4AddressAssignmentModes)referencingparameters.GetParameterValue<int>("IPv4AddressAssignmentMode"),
					referencingparameters.GetParameterValue<string>("ActiveIPv4Address"),
					changeInfo.ChangeInfo);

				if (newValue.ContainsValue)
				{
					targetparameter.SetProperty((ushort)ParameterProperty.Value, newValue.Value);
					if (targetparameter.HasProperty((ushort)ParameterProperty.Enabled))
					{
						targetparameter.SetProperty((ushort)ParameterProperty.Enabled, false);
					}
				}
			}
		}
		public virtual void Update_IPv4SubnetMask_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
		{
			Result<bool> newValue =
				_dependencyImplementationCore.Update_IPv4SubnetMask_Visible((IPv4AddressAssignmentModes)referencingparameters.GetParameterValue<int>("IPv4AddressAssignmentMode"));

			if (newValue.ContainsValue)
			{
				targetparameter.SetProperty((ushort)ParameterProperty.Visible, newValue.Value);
				if (targetparameter.HasProperty((ushort)ParameterProperty.Enabled))
				{
					targetparameter.SetProperty((ushort)ParameterProperty.Enabled, false);
				}
			}
		}
		/// <summary>
		/// Unlike the address handlers, the subnet mask value depends only on the mode and the
		/// change info, not on another parameter's value.
		/// </summary>
		public virtual void Update_IPv4SubnetMask_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
		{
			using (var changeInfo = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
			{
				Result<string> newValue =
					_dependencyImplementationCore.Update_IPv4SubnetMask_Value(
						(IPv4AddressAssignmentModes)referencingparameters.GetParameterValue<int>("IPv4AddressAssignmentMode"),
						changeInfo.ChangeInfo);

				if (newValue.ContainsValue)
				{
					targetparameter.SetProperty((ushort)ParameterProperty.Value, newValue.Value);
					if (targetparameter.HasProperty((ushort)ParameterProperty.Enabled))
					{
						targetparameter.SetProperty((ushort)ParameterProperty.Enabled, false);
					}
				}
			}
		}
		public virtual void Update_IPv4DefaultGateway_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
		{
			Result<bool> newValue =
				_dependencyImplementationCore.Update_IPv4DefaultGateway_Visible((IPv4AddressAssignmentModes)referencingparameters.GetParameterValue<int>("IPv4AddressAssignmentMode"));

			if (newValue.ContainsValue)
			{
				targetparameter.SetProperty((ushort)ParameterProperty.Visible, newValue.Value);
				if (targetparameter.HasProperty((ushort)ParameterProperty.Enabled))
				{
					targetparameter.SetProperty((ushort)ParameterProperty.Enabled, false);
				}
			}
		}
		/// <summary>
		/// The gateway value likewise takes only the mode and the change info.
		/// </summary>
		public virtual void Update_IPv4DefaultGateway_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
		{
			using (var changeInfo = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
			{
				Result<string> newValue =
					_dependencyImplementationCore.Update_IPv4DefaultGateway_Value((IPv4AddressAssignmentModes)referencingparameters.GetParameterValue<int>("IPv4AddressAssignmentMode"),
						changeInfo.ChangeInfo);

				if (newValue.ContainsValue)
				{
					targetparameter.SetProperty((ushort)ParameterProperty.Value, newValue.Value);
					if (targetparameter.HasProperty((ushort)ParameterProperty.Enabled))
					{
						targetparameter.SetProperty((ushort)ParameterProperty.Enabled, false);
					}
				}
			}
		}
		public virtual void Update_ActiveIPv4Address_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
		{
			Result<bool> newValue =
				_dependencyImplementationCore.Update_ActiveIPv4Address_Visible(
				(IPv4AddressAssignmentModes)referencingparameters.GetParameterValue<int>("IPv4AddressAssignmentMode"));

			if (newValue.ContainsValue)
			{
				targetparameter.SetProperty((ushort)ParameterProperty.Visible, newValue.Value);
				if (targetparameter.HasProperty((ushort)ParameterProperty.Enabled))
				{
					targetparameter.SetProperty((ushort)ParameterProperty.Enabled, false);
				}
			}
		}
		/// <summary>
		/// Mirror of Update_IPv4Address_Value: here the active address is derived from the mode and
		/// the configured "IPv4Address".
		/// </summary>
		public virtual void Update_ActiveIPv4Address_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
		{
			using (var changeInfo = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
			{
				Result<string> newValue =
					_dependencyImplementationCore.Update_ActiveIPv4Address_Value(
					(IPv4AddressAssignmentModes)referencingparameters.GetParameterValue<int>("IPv4AddressAssignmentMode"),
					referencingparameters.GetParameterValue<string>("IPv4Address"),
					changeInfo.ChangeInfo);

				if (newValue.ContainsValue)
				{
					targetparameter.SetProperty((ushort)ParameterProperty.Value, newValue.Value);
					if (targetparameter.HasProperty((ushort)ParameterProperty.Enabled))
					{
						targetparameter.SetProperty((ushort)ParameterProperty.Enabled, false);
					}
				}
			}
		}
		/// <summary>
		/// There is no matching value handler for the active subnet mask or the active gateway in
		/// this class; only their visibility is driven here.
		/// </summary>
		public virtual void Update_ActiveIPv4SubnetMask_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
		{
			Result<bool> newValue =
				_dependencyImplementationCore.Update_ActiveIPv4SubnetMask_Visible(
				(IPv4AddressAssignmentModes)referencingparameters.GetParameterValue<int>("IPv4AddressAssignmentMode"));

			if (newValue.ContainsValue)
			{
				targetparameter.SetProperty((ushort)ParameterProperty.Visible, newValue.Value);
				if (targetparameter.HasProperty((ushort)ParameterProperty.Enabled))
				{
					targetparameter.SetProperty((ushort)ParameterProperty.Enabled, false);
				}
			}
		}
		public virtual void Update_ActiveIPv4DefaultGateway_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
		{
			Result<bool> newValue =
				_dependencyImplementationCore.Update_ActiveIPv4DefaultGateway_Visible((IPv4AddressAssignmentModes)referencingparameters.GetParameterValue<int>("IPv4AddressAssignmentMode"));

			if (newValue.ContainsValue)
			{
				targetparameter.SetProperty((ushort)ParameterProperty.Visible, newValue.Value);
				if (targetparameter.HasProperty((ushort)ParameterProperty.Enabled))
				{
					targetparameter.SetProperty((ushort)ParameterProperty.Enabled, false);
				}
			}
		}
	}
}
