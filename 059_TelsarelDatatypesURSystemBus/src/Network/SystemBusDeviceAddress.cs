using Cynorix.Dtm.Network;
using System.Globalization;
using System.Runtime.Serialization;

namespace Telsarel.Datatypes.URSystemBus.Network
{
    /// <summary>
    /// Device address for a UR System Bus device.
    /// </summary>
    [DataContract(Name = "SystemBusDeviceAddress")]
    public class SystemBusDeviceAddress : ProtocolDeviceAddress
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemBusDeviceAddress"/> class.
        /// </summary>
        /// <param name="address">The address of the device between 0 and 99.</param>
        public SystemBusDeviceAddress(byte address)
        {
            // The byte type allows 0 to 255; nothing here holds the value to the documented range
            // of 0 to 99.
            Address = address;
        }

        /// <summary>
        /// Gets or sets the address of the device.
        /// </summary>
        /// <value>The address.</value>
        [DataMember(IsRequired = true)]
        public byte Address { get; set; }

        /// <summary>
        /// Transforms the device address (must not contain any spaces, '&lt;', '&gt;').
        /// </summary>
        /// <returns>The transformed device address.</returns>
        protected override string TransformDeviceAddress()
        {
            // Two digits at least, invariant culture: 5 becomes "05", 42 stays "42", and 123 still
            // gives "123".
            return Address.ToString("D2", CultureInfo.InvariantCulture);
        }
    }
}
