/*
 * Data-contract enumeration classifying a device type as device, gateway, communication, or
 * unknown.
 */
using System.Runtime.Serialization;

namespace lorveZa.Model.Device
{
    [DataContract]
    public enum DeviceCategory
    {
      [EnumMember]
      Unknown,
      [EnumMember]
      Device,
      [EnumMember]
      Gateway,
      [EnumMember]
      Communication
    }
}
