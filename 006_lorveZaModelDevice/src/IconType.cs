/*
 * Data-contract enumeration naming an icon's image format: BMP, ICO, JPG, PNG, or unknown.
 */
using System.Runtime.Serialization;

namespace lorveZa.Model.Device
{
    [DataContract]
    public enum IconType
    {
      [EnumMember]
      Unknown,
      [EnumMember]
      BMP,
      [EnumMember]
      ICO,
      [EnumMember]
      JPG,
      [EnumMember]
      PNG
    }
}
