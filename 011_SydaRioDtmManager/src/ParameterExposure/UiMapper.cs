/*
 * UiMapper converts between parameter objects and the ParameterUiInfo records exchanged with the
 * UI. For reads, GetControlData looks a parameter up by id and CreateControlData copies every
 * property the parameter actually has into a new info object, translating resource tokens into
 * text along the way. For writes, ApplyParameterUiValue deserializes the value carried by the UI
 * info and stores it as the parameter's Value. The culture passed at construction, or its absence,
 * decides which TranslateToken overload every translation goes through.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.ParameterExposure
{
	public class UiMapper
	{
		protected readonly IResourceProvider _resourceProvider;
		/// <summary>
		/// Stays null when the one-argument constructor is used, which makes TranslateToken use the
		/// overload without a culture.
		/// </summary>
		protected readonly CultureInfo _cultureInfo;

		public UiMapper(IResourceProvider resourceProvider)
		{
			_resourceProvider = resourceProvider;
			_cultureInfo = null;
		}

		public UiMapper(IResourceProvider resourceProvider, CultureInfo culture)
		{
			_resourceProvider = resourceProvider;
			_cultureInfo = culture;
		}

		public ParameterUiInfo GetControlData(IParameterAccess parameterAccess, string parameterId)
		{
			var parameter = parameterAccess.GetParameter(parameterId) as ParameterCore;
			return CreateControlData(parameter);
		}

		/// <summary>
		/// Each block is guarded by HasProperty, so a property the parameter lacks leaves that
		/// field of the info at whatever ParameterUiInfo initializes it to.
		/// </summary>
		public virtual ParameterUiInfo CreateControlData(ParameterCore parameter)
		{
			var controlData = new ParameterUiInfo();

			controlData.Id = parameter.Id;
			controlData.Modified = parameter.IsDirty;

			// The parameter stores insensitivity, the UI expects availability, so the flag is
			// negated: Insensitive true gives Available false.
			if (parameter.HasProperty(ParamProps.Insensitive))
			{
				controlData.Available = !parameter.GetProperty<bool>(ParamProps.Insensitive);
			}

			if (parameter.HasProperty(ParamProps.Enabled))
			{
				controlData.Enabled = parameter.GetProperty<bool>(ParamProps.Enabled);
			}

			// Same inversion for writability: Writeable false becomes ReadOnly true.
			if (parameter.HasProperty(ParamProps.Writeable))
			{
				controlData.ReadOnly = !parameter.GetProperty<bool>(ParamProps.Writeable);
			}

			if (parameter.HasProperty(ParamProps.Visible))
			{
				controlData.Visible = parameter.GetProperty<bool>(ParamProps.Visible);
			}

			if (parameter.HasProperty(CoreProps.UnitToken))
			{
				controlData.Unit = TranslateToken(parameter.GetProperty<ResourceToken>(CoreProps.UnitToken));
			}

			if (parameter.HasProperty(ParamProps.Refreshing))
			{
				controlData.Refreshing = parameter.GetProperty<bool>(ParamProps.Refreshing);
			}

			if (parameter.HasProperty(CoreProps.SemanticError))
			{
				controlData.SemanticError = parameter.GetProperty<string>(CoreProps.SemanticError);
			}

			if (parameter.HasProperty(ParamProps.Valid))
			{
				controlData.Valid = parameter.GetProperty<bool>(ParamProps.Valid);
			}

			if (parameter.HasProperty(CoreProps.ValidationError))
			{
				controlData.ValidationError = parameter.GetProperty<string>(CoreProps.ValidationError);
			}

			if (parameter.HasProperty(ParamProps.LabelToken))
			{
				controlData.Label = TranslateToken(parameter.GetProperty<ResourceToken>(ParamProps.LabelToken));
			}

			if (parameter.HasProperty(ParamProps.DescriptionToken))
			{
				controlData.Description = TranslateToken(parameter.GetProperty<ResourceToken>(ParamProps.DescriptionToken));
			}

			if (parameter.HasProperty(CoreProps.DisplayFormat))
			{
				controlData.DisplayFormat = parameter.GetProperty<string>(CoreProps.DisplayFormat);
			}

			if (parameter.HasProperty(CoreProps.EditFormat))
			{
				controlData.EditFormat = parameter.GetProperty<string>(CoreProps.EditFormat);
			}

			// Only a non-null value is serialized; with a null value SerializedValue is left as
			// created by ParameterUiInfo.
			if (parameter.HasProperty(CoreProps.Value))
			{
				object data = parameter.GetProperty<object>(CoreProps.Value);
				if (data != null)
				{   //In FDT the value can be null
					controlData.SerializedValue.Serialize(data);
				}
			}

			if (parameter.HasProperty(CoreProps.DistinctValues))
			{
				// Elements that are not DistinctValue instances are skipped, so the resulting
				// array can be shorter than the source sequence.
				var distinctValues = parameter.GetProperty<IEnumerable>(CoreProps.DistinctValues);
				if (distinctValues != null)
				{   //In FDT the value can be null
					var items = new List<DistinctValueUiInfo>();
					foreach (object value in distinctValues)
					{
						var distinctValue = value as DistinctValue;
						if (distinctValue != null)
						{
							var serializedValue = new SerializedValue();
							// Each distinct value gets its own SerializedValue so that every entry
							// carries its value independently of the parameter's current value.
							serializedValue.Serialize(distinctValue.GetValue());

							var item = new DistinctValueUiInfo
									   {
										   Index = distinctValue.Index,
										   Caption = TranslateToken(distinctValue.Caption),
										   SerializedValue = serializedValue,
									   };
							items.Add(item);
						}
					}
					controlData.DistinctValues = items.ToArray();
				}
			}

			if (parameter.HasProperty(CoreProps.EnumerationEntries))
			{
				// Like the other properties, a null value is skipped.
				var enumerationEntries = parameter.GetProperty<IEnumerable>(CoreProps.EnumerationEntries);
				if (enumerationEntries != null)
				{   //In FDT the value can be null
					var items = new List<EnumEntryUiInfo>();
					foreach (object value in enumerationEntries)
					{
						var enumerationEntry = value as EnumerationEntry;
						if (enumerationEntry != null)
						{
							// Index takes the entry's numeric Value rather than its position in
							// the list, so entries with values 0, 5 and 7 keep those indices.
							var item = new EnumEntryUiInfo
									   {
										   Index = enumerationEntry.Value,
										   Caption = TranslateToken(enumerationEntry.Caption),
										   Tag = enumerationEntry.Tag,
									   };
							items.Add(item);
						}
					}
					controlData.EnumEntries = items.ToArray();
				}
			}

			return controlData;
		}

		public virtual void ApplyParameterUiValue(IParameterAccess parameterAccess, string parameterId, ParameterUiInfo parameterUiInfo)
		{
			var parameter = parameterAccess.GetParameter(parameterId) as ParameterCore;
			ApplyParameterUiValue(parameter, parameterUiInfo);
		}

		/// <summary>
		/// The value is written only when the parameter has a Value property; otherwise the call
		/// returns without changing anything. Both arguments must be non-null.
		/// </summary>
		public virtual void ApplyParameterUiValue(ParameterCore parameter, ParameterUiInfo parameterUiInfo)
		{
			if (parameter == null)
			{
				throw new ArgumentNullException("parameter");
			}

			if (parameterUiInfo == null)
			{
				throw new ArgumentNullException("parameterUiInfo");
			}

			if (parameter.HasProperty(CoreProps.Value))
			{
				// Deserialized as object, so the parameter's SetProperty receives whatever type
				// the serializer restores.
				object value = parameterUiInfo.SerializedValue.Deserialize<object>();
				parameter.SetProperty(CoreProps.Value, value);
			}
		}

		/// <summary>
		/// With a culture, translation uses it; without one, the resource provider's own culture
		/// choice applies.
		/// </summary>
		private string TranslateToken(ResourceToken token)
		{
			if (_cultureInfo == null)
			{
				return _resourceProvider.TranslateToken(token);
			}

			return _resourceProvider.TranslateToken(token, _cultureInfo);
		}
	}
}
