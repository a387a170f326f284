/*
 * Converts ParameterDefinition objects into typed parameters on either an online or an offline
 * parameter model. Each public AddParameter switches on ParameterType, casts the definition to the
 * matching ValueParameterDefinition<T> or EnumParameterDefinition, and passes it to a private
 * helper of the same kind. That helper calls the model's typed Add method with the Id, the
 * DefaultValue, and the Label and Unit wrapped by C into ResourceTokens. Online helpers also pass
 * Readable, Writable, a literal true and IsDynamic, while offline helpers pass only Editable. Only
 * the Byte and Int helpers copy MinValue and MaxValue onto the created parameter.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
	#region using

   using System;
   using System.Collections;

   using SydaRio.DtmManager.Globalization;
	using SydaRio.DtmManager.Parameter.Model;
	using SydaRio.DtmManager.Parameter.Types.Offline;
	using SydaRio.DtmManager.Parameter.Types.Online;

	#endregion

	/// <summary>
	/// Because the class is static, every public method here is an extension method callable as
	/// model.AddParameter(definition). The model's static type decides whether the online or the
	/// offline overload runs.
	/// </summary>
	public static class ParameterModelExtensionMethods
	{
		/// <summary>
		/// Adds a offline parameter based on the type of the parameter definition.
		/// </summary>
		/// <param name="model"></param>
		/// <param name="parameterDefinition"></param>
		/// <returns>Returns the parameter.</returns>
		/// <exception cref="System.ArgumentNullException"><paramref name="parameterDefinition" /> is <see langword="null" />.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">ParameterType is not implemented. - parameterDefinition</exception>
		public static OnlineValueParameter AddParameter(this OnlineParameterModel model, ParameterDefinition parameterDefinition)
		{
			// Only the definition is checked, and the check must come before the switch below,
			// which reads ParameterType.
			if (parameterDefinition == null)
			{
				throw new ArgumentNullException("parameterDefinition");
			}

			// Each case's cast must fit the definition's runtime class. For a
			// ValueParameterDefinition<T>, ParameterType is looked up from T, so a
			// ValueParameterDefinition<uint> reports UInt and the UInt cast succeeds. A definition
			// whose ParameterType names a different class throws InvalidCastException here.
			switch (parameterDefinition.ParameterType)
			{
				// Enumeration is the one case cast to EnumParameterDefinition instead of a
				// ValueParameterDefinition<T>, and its helper also passes EnumEntries.
				case ParameterType.Enumeration:
					return AddEnumParameter(model, (EnumParameterDefinition)parameterDefinition);
				case ParameterType.Bool:
					return AddBoolParameter(model, (ValueParameterDefinition<bool>)parameterDefinition);
				case ParameterType.UInt:
					return AddUIntParameter(model, (ValueParameterDefinition<uint>)parameterDefinition);
				case ParameterType.Int:
					return AddIntParameter(model, (ValueParameterDefinition<int>)parameterDefinition);
				case ParameterType.ULong:
					return AddULongParameter(model, (ValueParameterDefinition<ulong>)parameterDefinition);
				case ParameterType.Long:
					return AddLongParameter(model, (ValueParameterDefinition<long>)parameterDefinition);
				case ParameterType.String:
					return AddStringParameter(model, (ValueParameterDefinition<string>)parameterDefinition);
				case ParameterType.DateTime:
					return AddDateTimeParameter(model, (ValueParameterDefinition<DateTime>)parameterDefinition);
				case ParameterType.TimeSpan:
					return AddTimeSpanParameter(model, (ValueParameterDefinition<TimeSpan>)parameterDefinition);
				case ParameterType.Byte:
					return AddByteParameter(model, (ValueParameterDefinition<byte>)parameterDefinition);
				// The two binary kinds differ in payload: BinaryBitArray expects a
				// ValueParameterDefinition<BitArray>, and BinaryByteArray expects one of byte[].
				case ParameterType.BinaryBitArray:
					return AddBinaryBitArrayParameter(model, (ValueParameterDefinition<BitArray>)parameterDefinition);
				case ParameterType.BinaryByteArray:
					return AddBinaryByteArrayParameter(model, (ValueParameterDefinition<byte[]>)parameterDefinition);
				case ParameterType.Float:
					return AddFloatParameter(model, (ValueParameterDefinition<float>)parameterDefinition);
				case ParameterType.Double:
					return AddDoubleParameter(model, (ValueParameterDefinition<double>)parameterDefinition);
				// Fourteen ParameterType values are handled. Any other value throws
				// ArgumentOutOfRangeException instead of returning null.
				default:
					throw new ArgumentOutOfRangeException("parameterDefinition", "ParameterType is not implemented.");
			}
		}

		/// <summary>
		/// Adds a offline parameter based on the type of the parameter definition.
		/// </summary>
		/// <param name="model"></param>
		/// <param name="parameterDefinition"></param>
		/// <returns>Returns the parameter.</returns>
		/// <exception cref="System.ArgumentNullException"><paramref name="parameterDefinition" /> is <see langword="null" />.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">ParameterType is not implemented. - parameterDefinition</exception>
		public static OfflineValueParameter AddParameter(this OfflineParameterModel model, ParameterDefinition parameterDefinition)
		{
			// This is the same null check as the online overload. The offline switch covers the
			// same fourteen types with the same casts, so a new type needs a case in both
			// switches.
			if (parameterDefinition == null)
			{
				throw new ArgumentNullException("parameterDefinition");
			}

			switch (parameterDefinition.ParameterType)
			{
				case ParameterType.Enumeration:
					return AddEnumParameter(model, (EnumParameterDefinition)parameterDefinition);
				case ParameterType.Bool:
					return AddBoolParameter(model, (ValueParameterDefinition<bool>)parameterDefinition);
				case ParameterType.UInt:
					return AddUIntParameter(model, (ValueParameterDefinition<uint>)parameterDefinition);
				case ParameterType.Int:
					return AddIntParameter(model, (ValueParameterDefinition<int>)parameterDefinition);
				case ParameterType.ULong:
					return AddULongParameter(model, (ValueParameterDefinition<ulong>)parameterDefinition);
				case ParameterType.Long:
					return AddLongParameter(model, (ValueParameterDefinition<long>)parameterDefinition);
				case ParameterType.String:
					return AddStringParameter(model, (ValueParameterDefinition<string>)parameterDefinition);
				case ParameterType.DateTime:
					return AddDateTimeParameter(model, (ValueParameterDefinition<DateTime>)parameterDefinition);
				case ParameterType.TimeSpan:
					return AddTimeSpanParameter(model, (ValueParameterDefinition<TimeSpan>)parameterDefinition);
				case ParameterType.Byte:
					return AddByteParameter(model, (ValueParameterDefinition<byte>)parameterDefinition);
				case ParameterType.BinaryBitArray:
					return AddBinaryBitArrayParameter(model, (ValueParameterDefinition<BitArray>)parameterDefinition);
				case ParameterType.BinaryByteArray:
					return AddBinaryByteArrayParameter(model, (ValueParameterDefinition<byte[]>)parameterDefinition);
				case ParameterType.Float:
					return AddFloatParameter(model, (ValueParameterDefinition<float>)parameterDefinition);
				case ParameterType.Double:
					return AddDoubleParameter(model, (ValueParameterDefinition<double>)parameterDefinition);
				default:
					throw new ArgumentOutOfRangeException("parameterDefinition", "ParameterType is not implemented.");
			}
		}

		/// <summary>
		/// The nine-argument call cannot bind to this two-parameter helper, so it reaches the
		/// model's own AddBinaryBitArrayParameter instead of recursing; the same holds for every
		/// helper below. The literal true sits between Writable and IsDynamic.
		/// </summary>
		private static OnlineValueParameter AddBinaryBitArrayParameter(this OnlineParameterModel model, ValueParameterDefinition<BitArray> parameterDefinition)
		{
			return model.AddBinaryBitArrayParameter(parameterDefinition.Id, C(parameterDefinition.Label), parameterDefinition.DefaultValue, C(parameterDefinition.Unit), parameterDefinition.Editable, parameterDefinition.Readable, parameterDefinition.Writable, true, parameterDefinition.IsDynamic);
		}

		/// <summary>
		/// Only Editable is forwarded among the access flags, so the definition's Readable,
		/// Writable and IsDynamic have no effect on an offline parameter.
		/// </summary>
		private static OfflineValueParameter AddBinaryBitArrayParameter(this OfflineParameterModel model, ValueParameterDefinition<BitArray> parameterDefinition)
		{
			return model.AddBinaryBitArrayParameter(parameterDefinition.Id, C(parameterDefinition.Label), parameterDefinition.DefaultValue, C(parameterDefinition.Unit), parameterDefinition.Editable);
		}

		/// <summary>
		/// The byte[] payload is forwarded with the same nine-argument layout as the bit-array
		/// case.
		/// </summary>
		private static OnlineValueParameter AddBinaryByteArrayParameter(this OnlineParameterModel model, ValueParameterDefinition<byte[]> parameterDefinition)
		{
			return model.AddBinaryByteArrayParameter(parameterDefinition.Id, C(parameterDefinition.Label), parameterDefinition.DefaultValue, C(parameterDefinition.Unit), parameterDefinition.Editable, parameterDefinition.Readable, parameterDefinition.Writable, true, parameterDefinition.IsDynamic);
		}

		private static OfflineValueParameter AddBinaryByteArrayParameter(this OfflineParameterModel model, ValueParameterDefinition<byte[]> parameterDefinition)
		{
			return model.AddBinaryByteArrayParameter(parameterDefinition.Id, C(parameterDefinition.Label), parameterDefinition.DefaultValue, C(parameterDefinition.Unit), parameterDefinition.Editable);
		}

		/// <summary>
		/// MinValue and MaxValue of a bool definition are never read; the result is returned as the
		/// model created it.
		/// </summary>
		private static OnlineValueParameter AddBoolParameter(this OnlineParameterModel model, ValueParameterDefinition<bool> parameterDefinition)
		{
			return model.AddBoolParameter(parameterDefinition.Id, C(parameterDefinition.Label), parameterDefinition.DefaultValue, C(parameterDefinition.Unit), parameterDefinition.Editable, parameterDefinition.Readable, parameterDefinition.Writable, true, parameterDefinition.IsDynamic);
		}

		private static OfflineValueParameter AddBoolParameter(this OfflineParameterModel model, ValueParameterDefinition<bool> parameterDefinition)
		{
			return model.AddBoolParameter(parameterDefinition.Id, C(parameterDefinition.Label), parameterDefinition.DefaultValue, C(parameterDefinition.Unit), parameterDefinition.Editable);
		}

		private static OnlineValueParameter AddByteParameter(this OnlineParameterModel model, ValueParameterDefinition<byte> parameterDefinition)
		{
			// Bounds are applied after the parameter exists, and each only when its flag is set.
			// Example: a definition with MinValue = 10 and MaxValue never assigned gets
			// MinimumValue 10 and keeps whatever MaximumValue the model gave it.
			var result = model.AddByteParameter(parameterDefinition.Id, C(parameterDefinition.Label), parameterDefinition.DefaultValue, C(parameterDefinition.Unit), parameterDefinition.Editable, parameterDefinition.Readable, parameterDefinition.Writable, true, parameterDefinition.IsDynamic);

			// The flag turns true on any assignment, so MaxValue = 0 is applied even though it
			// equals default(byte).
			if (parameterDefinition.MaxValueIsDefined)
			{
				result.MaximumValue = parameterDefinition.MaxValue;
			}

			if (parameterDefinition.MinValueIsDefined)
			{
				result.MinimumValue = parameterDefinition.MinValue;
			}

			return result;
		}

		private static OfflineValueParameter AddByteParameter(this OfflineParameterModel model, ValueParameterDefinition<byte> parameterDefinition)
		{
			// The offline byte path applies the same optional bounds as the online one, so one
			// definition gives both models the same range.
			var result = model.AddByteParameter(parameterDefinition.Id, C(parameterDefinition.Label), parameterDefinition.DefaultValue, C(parameterDefinition.Unit), parameterDefinition.Editable);

			if (parameterDefinition.MaxValueIsDefined)
			{
				// The raw byte is assigned as given. No check compares it with MinValue, so the
				// bounds reach the parameter in whatever order the definition holds them.
				result.MaximumValue = parameterDefinition.MaxValue;
			}

			if (parameterDefinition.MinValueIsDefined)
			{
				result.MinimumValue = parameterDefinition.MinValue;
			}

			return result;
		}

		/// <summary>
		/// DateTime definitions may carry MinValue and MaxValue, but this helper never copies them.
		/// </summary>
		private static OnlineValueParameter AddDateTimeParameter(this OnlineParameterModel model, ValueParameterDefinition<DateTime> parameterDefinition)
		{
			return model.AddDateTimeParameter(parameterDefinition.Id, C(parameterDefinition.Label), parameterDefinition.DefaultValue, C(parameterDefinition.Unit), parameterDefinition.Editable, parameterDefinition.Readable, parameterDefinition.Writable, true, parameterDefinition.IsDynamic);
		}

		/// <summary>
		/// The offline argument order is Id, wrapped Label, DefaultValue, wrapped Unit, Editable,
		/// and every offline helper except the enum one shares it.
		/// </summary>
		private static OfflineValueParameter AddDateTimeParameter(this OfflineParameterModel model, ValueParameterDefinition<DateTime> parameterDefinition)
		{
			return model.AddDateTimeParameter(parameterDefinition.Id, C(parameterDefinition.Label), parameterDefinition.DefaultValue, C(parameterDefinition.Unit), parameterDefinition.Editable);
		}

		private static OnlineValueParameter AddDoubleParameter(this OnlineParameterModel model, ValueParameterDefinition<double> parameterDefinition)
		{
			return model.AddDoubleParameter(parameterDefinition.Id, C(parameterDefinition.Label), parameterDefinition.DefaultValue, C(parameterDefinition.Unit), parameterDefinition.Editable, parameterDefinition.Readable, parameterDefinition.Writable, true, parameterDefinition.IsDynamic);
		}

		private static OfflineValueParameter AddDoubleParameter(this OfflineParameterModel model, ValueParameterDefinition<double> parameterDefinition)
		{
			return model.AddDoubleParameter(parameterDefinition.Id, C(parameterDefinition.Label), parameterDefinition.DefaultValue, C(parameterDefinition.Unit), parameterDefinition.Editable);
		}

		/// <summary>
		/// EnumEntries is passed through unwrapped between the label and DefaultValue, while Label
		/// and Unit are still wrapped by C.
		/// </summary>
		private static EnumerationOnlineParameter AddEnumParameter(this OnlineParameterModel model, EnumParameterDefinition parameterDefinition)
		{
			return model.AddEnumParameter(parameterDefinition.Id, C(parameterDefinition.Label), parameterDefinition.EnumEntries, parameterDefinition.DefaultValue, C(parameterDefinition.Unit), parameterDefinition.Editable, parameterDefinition.Readable, parameterDefinition.Writable, true, parameterDefinition.IsDynamic);
		}

		/// <summary>
		/// Offline enums take the same entries but, like every offline helper, drop Readable,
		/// Writable, the literal true and IsDynamic.
		/// </summary>
		private static EnumerationOfflineParameter AddEnumParameter(this OfflineParameterModel model, EnumParameterDefinition parameterDefinition)
		{
			return model.AddEnumParameter(parameterDefinition.Id, C(parameterDefinition.Label), parameterDefinition.EnumEntries, parameterDefinition.DefaultValue, C(parameterDefinition.Unit), parameterDefinition.Editable);
		}

		/// <summary>
		/// Float has no range handling here, unlike Int, so setting MaxValue on a
		/// ValueParameterDefinition&lt;float&gt; leaves the created parameter's maximum untouched.
		/// </summary>
		private static OnlineValueParameter AddFloatParameter(this OnlineParameterModel model, ValueParameterDefinition<float> parameterDefinition)
		{
			return model.AddFloatParameter(parameterDefinition.Id, C(parameterDefinition.Label), parameterDefinition.DefaultValue, C(parameterDefinition.Unit), parameterDefinition.Editable, parameterDefinition.Readable, parameterDefinition.Writable, true, parameterDefinition.IsDynamic);
		}

		private static OfflineValueParameter AddFloatParameter(this OfflineParameterModel model, ValueParameterDefinition<float> parameterDefinition)
		{
			return model.AddFloatParameter(parameterDefinition.Id, C(parameterDefinition.Label), parameterDefinition.DefaultValue, C(parameterDefinition.Unit), parameterDefinition.Editable);
		}

		private static OnlineValueParameter AddIntParameter(this OnlineParameterModel model, ValueParameterDefinition<int> parameterDefinition)
		{
			// Int follows the byte pattern of creating first and then copying only the bounds
			// whose flags are set. With MinValue = -5 and MaxValue = 5 both assigned, the
			// parameter gets MinimumValue -5 and MaximumValue 5.
			var result = model.AddIntParameter(parameterDefinition.Id, C(parameterDefinition.Label), parameterDefinition.DefaultValue, C(parameterDefinition.Unit), parameterDefinition.Editable, parameterDefinition.Readable, parameterDefinition.Writable, true, parameterDefinition.IsDynamic);

			if (parameterDefinition.MaxValueIsDefined)
			{
				result.MaximumValue = parameterDefinition.MaxValue;
			}

			if (parameterDefinition.MinValueIsDefined)
			{
				result.MinimumValue = parameterDefinition.MinValue;
			}

			return result;
		}

		/// <summary>
		/// Offline int applies the same two optional bounds, so an int definition yields matching
		/// ranges online and offline.
		/// </summary>
		private static OfflineValueParameter AddIntParameter(this OfflineParameterModel model, ValueParameterDefinition<int> parameterDefinition)
		{
			var result = model.AddIntParameter(parameterDefinition.Id, C(parameterDefinition.Label), parameterDefinition.DefaultValue, C(parameterDefinition.Unit), parameterDefinition.Editable);

			if (parameterDefinition.MaxValueIsDefined)
			{
				result.MaximumValue = parameterDefinition.MaxValue;
			}

			if (parameterDefinition.MinValueIsDefined)
			{
				result.MinimumValue = parameterDefinition.MinValue;
			}

			return result;
		}

		/// <summary>
		/// Long, like ULong and UInt, ignores MinValue and MaxValue. Giving these types a range
		/// would need the same flag checks as AddIntParameter.
		/// </summary>
		private static OnlineValueParameter AddLongParameter(this OnlineParameterModel model, ValueParameterDefinition<long> parameterDefinition)
		{
			return model.AddLongParameter(parameterDefinition.Id, C(parameterDefinition.Label), parameterDefinition.DefaultValue, C(parameterDefinition.Unit), parameterDefinition.Editable, parameterDefinition.Readable, parameterDefinition.Writable, true, parameterDefinition.IsDynamic);
		}

		private static OfflineValueParameter AddLongParameter(this OfflineParameterModel model, ValueParameterDefinition<long> parameterDefinition)
		{
			return model.AddLongParameter(parameterDefinition.Id, C(parameterDefinition.Label), parameterDefinition.DefaultValue, C(parameterDefinition.Unit), parameterDefinition.Editable);
		}

		/// <summary>
		/// A string DefaultValue is passed straight through, so a null default reaches the model's
		/// AddStringParameter as null.
		/// </summary>
		private static OnlineValueParameter AddStringParameter(this OnlineParameterModel model, ValueParameterDefinition<string> parameterDefinition)
		{
			return model.AddStringParameter(parameterDefinition.Id, C(parameterDefinition.Label), parameterDefinition.DefaultValue, C(parameterDefinition.Unit), parameterDefinition.Editable, parameterDefinition.Readable, parameterDefinition.Writable, true, parameterDefinition.IsDynamic);
		}

		private static OfflineValueParameter AddStringParameter(this OfflineParameterModel model, ValueParameterDefinition<string> parameterDefinition)
		{
			return model.AddStringParameter(parameterDefinition.Id, C(parameterDefinition.Label), parameterDefinition.DefaultValue, C(parameterDefinition.Unit), parameterDefinition.Editable);
		}

		/// <summary>
		/// TimeSpan parameters are created like DateTime ones, and a TimeSpan MinValue or MaxValue
		/// set on the definition stays unused.
		/// </summary>
		private static OnlineValueParameter AddTimeSpanParameter(this OnlineParameterModel model, ValueParameterDefinition<TimeSpan> parameterDefinition)
		{
			return model.AddTimeSpanParameter(parameterDefinition.Id, C(parameterDefinition.Label), parameterDefinition.DefaultValue, C(parameterDefinition.Unit), parameterDefinition.Editable, parameterDefinition.Readable, parameterDefinition.Writable, true, parameterDefinition.IsDynamic);
		}

		private static OfflineValueParameter AddTimeSpanParameter(this OfflineParameterModel model, ValueParameterDefinition<TimeSpan> parameterDefinition)
		{
			return model.AddTimeSpanParameter(parameterDefinition.Id, C(parameterDefinition.Label), parameterDefinition.DefaultValue, C(parameterDefinition.Unit), parameterDefinition.Editable);
		}

		private static OnlineValueParameter AddUIntParameter(this OnlineParameterModel model, ValueParameterDefinition<uint> parameterDefinition)
		{
			return model.AddUIntParameter(parameterDefinition.Id, C(parameterDefinition.Label), parameterDefinition.DefaultValue, C(parameterDefinition.Unit), parameterDefinition.Editable, parameterDefinition.Readable, parameterDefinition.Writable, true, parameterDefinition.IsDynamic);
		}

		private static OfflineValueParameter AddUIntParameter(this OfflineParameterModel model, ValueParameterDefinition<uint> parameterDefinition)
		{
			// Offline UInt forwards only the five common arguments, and its default keeps the uint
			// type of the definition.
			return model.AddUIntParameter(parameterDefinition.Id, C(parameterDefinition.Label), parameterDefinition.DefaultValue, C(parameterDefinition.Unit), parameterDefinition.Editable);
		}

		private static OnlineValueParameter AddULongParameter(this OnlineParameterModel model, ValueParameterDefinition<ulong> parameterDefinition)
		{
			return model.AddULongParameter(parameterDefinition.Id, C(parameterDefinition.Label), parameterDefinition.DefaultValue, C(parameterDefinition.Unit), parameterDefinition.Editable, parameterDefinition.Readable, parameterDefinition.Writable, true, parameterDefinition.IsDynamic);
		}

		private static OfflineValueParameter AddULongParameter(this OfflineParameterModel model, ValueParameterDefinition<ulong> parameterDefinition)
		{
			return model.AddULongParameter(parameterDefinition.Id, C(parameterDefinition.Label), parameterDefinition.DefaultValue, C(parameterDefinition.Unit), parameterDefinition.Editable);
		}

		/// <summary>
		/// Creates a new ResourceToken on every call around the raw string. A null Label or Unit is
		/// handed to the ResourceToken constructor as null.
		/// </summary>
		private static ResourceToken C(string constantValue)
		{
			return new ResourceToken(constantValue);
		}
	}
}
