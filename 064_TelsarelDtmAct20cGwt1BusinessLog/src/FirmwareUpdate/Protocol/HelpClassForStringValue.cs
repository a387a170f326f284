/*
 * Reads the text attached to an enum member by a StringValueAttribute, which turns Commands and
 * Response values into the strings sent to and matched from the gateway.
 */
using System;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.FirmwareUpdate.Protocol
{
    internal static class HelpClassForStringValue
    {
        public static string GetStringValue(this Enum value)
        {
            StringValueAttribute[] attribs;

            // Get the stringvalue attributes
            try
            {
                // A value with no named member makes GetField return null, and the resulting
                // exception is rethrown below with only its message; a member without the
                // attribute yields null.
                attribs = value.GetType().GetField(value.ToString())
                        .GetCustomAttributes(typeof(StringValueAttribute), false) as StringValueAttribute[];
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

            // Return the first if there was a match.
            return attribs != null && attribs.Length > 0 ? attribs[0].StringValue : null;
        }
    }
}
