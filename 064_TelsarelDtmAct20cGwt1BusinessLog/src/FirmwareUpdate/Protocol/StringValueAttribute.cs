/*
 * Attribute holding a single string value, set once through its constructor.
 */
using System;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.FirmwareUpdate.Protocol
{
    internal class StringValueAttribute : Attribute
    {
        public StringValueAttribute(String value)
        {
            StringValue = value;
        }

        /// <summary>
        /// Only this class or its subclasses can reassign the value.
        /// </summary>
        public String StringValue { get; protected set; }
    }
}
