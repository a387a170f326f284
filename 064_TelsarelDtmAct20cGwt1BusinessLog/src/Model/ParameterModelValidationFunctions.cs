/*
 * Validation callbacks for port numbers, IPv4 addresses, subnet masks and device tags. Each one
 * reads the target's Value and, on failure, sets Valid to false and stores a localized error
 * message. None of them sets Valid back to true, so passing a check leaves Valid as it was. The
 * subnet mask check parses the text, requires IPv4, and then requires the mask bits to form one
 * unbroken run of leading ones.
 */
using SydaRio.DtmManager.Parameter.Types.Core;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using SydaRio.DtmManager.Parameter.Model.Parameters;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using Telsarel.Dtm.Act20cGwt1.Shared.Resources;
using System.Text;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.Model
{
	public class ParameterModelValidationFunctions
	{
		public ParameterModelValidationFunctions()
		{
		}
	}

	static class ValidationActions
	{
		/// <summary>
		/// The value is read as uint, so the only failing case is above 65535. The message is
		/// formatted with the bounds 0 and 65535.
		/// </summary>
		public static void ValidateTcpPort(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state)
		{
			if (targetparameter.GetProperty<uint>((ushort)ParameterProperty.Value) > 65535)
				MarkParameterAsInvalid(targetparameter, string.Format(CultureInfo.CurrentCulture, BusinessLogicResources.ValidationMessage_OutOfRange, 0, 65535));
		}

		public static void ValidateSubnetMask(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state)
		{
			var subnetMaskString = targetparameter.GetProperty<string>((ushort)ParameterProperty.Value);

			IPAddress subnetMask;
			// Text that does not parse fails here. An address that parses but is not IPv4 is
			// reported separately below.
			if (!IPAddress.TryParse(subnetMaskString, out subnetMask))
			{
				MarkParameterAsInvalid(targetparameter, BusinessLogicResources.ValidationMessage_WrongIpAddressFormat);
				return;
			}

			if (subnetMask.AddressFamily != AddressFamily.InterNetwork)
			{
				MarkParameterAsInvalid(targetparameter, BusinessLogicResources.ValidationMessage_NotIpV4);
				return;
			}

			// Runs only for parsed IPv4 addresses, so the mask check always receives four bytes.
			if (!IsValidSubnetMask(subnetMask))
				MarkParameterAsInvalid(targetparameter, BusinessLogicResources.ValidationMessage_InvalidSubnetMask);
		}

		public static void ValidateIpAddress(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state)
		{
			var ipString = targetparameter.GetProperty<string>((ushort)ParameterProperty.Value);
			IPAddress ip;
			if (!IPAddress.TryParse(ipString, out ip))
			{
				MarkParameterAsInvalid(targetparameter, BusinessLogicResources.ValidationMessage_WrongIpAddressFormat);
				return;
			}

			if (ip.AddressFamily != AddressFamily.InterNetwork)
			{
				MarkParameterAsInvalid(targetparameter, BusinessLogicResources.ValidationMessage_NotIpV4);
				return;
			}
		}

		public static void ValidateDeviceTag(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state)
		{
			var deviceTag = targetparameter.GetProperty<string>((ushort)ParameterProperty.Value);
			// The limit counts UTF-8 bytes, not characters. For example, 11 three-byte characters
			// make 33 bytes and fail, while 32 ASCII characters pass.
			if (Encoding.UTF8.GetByteCount(deviceTag) > 32)
			{
				MarkParameterAsInvalid(targetparameter, BusinessLogicResources.ValidationMessage_StringTooLong);
				return;
			}
		}

		public static bool IsValidSubnetMask(IPAddress subnetMask)
		{
			byte[] addressBytes = subnetMask.GetAddressBytes();

			// GetAddressBytes returns network (big-endian) order. Reversing the bytes before
			// BitConverter makes the first octet the most significant byte on little-endian
			// machines.
			uint strippedSubnetMask = System.BitConverter.ToUInt32(addressBytes.Reverse().ToArray(), 0);

			if (strippedSubnetMask == 0) return true;

			while ((strippedSubnetMask & 0x80000000) != 0)
			{
				strippedSubnetMask <<= 1;
			}

			return strippedSubnetMask == 0;
		}

		/// <summary>
		/// Valid is set to false before the message, so both are always written together.
		/// </summary>
		static void MarkParameterAsInvalid(ParameterCore targetparameter, string validationMessage)
		{
			targetparameter.SetProperty((ushort)ParameterProperty.Valid, false);
			targetparameter.SetProperty((ushort)ParameterProperty.ValidationErrorMessage, validationMessage);
		}
	}
}
