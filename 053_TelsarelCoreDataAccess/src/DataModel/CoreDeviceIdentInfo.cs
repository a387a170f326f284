/*
 * Holds one DeviceIdentInfo XML element: protocol, software and hardware revision strings plus a
 * bus category Guid.
 */
using System;

namespace Telsarel.Core.DataAccess.DataModel
{
  [Serializable]
  [System.Xml.Serialization.XmlRoot("DeviceIdentInfo")]
  public class CoreDeviceIdentInfo
  {
    [System.Xml.Serialization.XmlAttribute("BusProtocolVersion")]
    public string BusProtocolVersion { get; set; }

    [System.Xml.Serialization.XmlAttribute("SoftwareRevision")]
    public string SoftwareRevision { get; set; }

    [System.Xml.Serialization.XmlAttribute("HardwareRevision")]
    public string HardwareRevision { get; set; }

    /// <summary>
    /// If the attribute is missing, the value stays Guid.Empty; a text that is not a valid Guid
    /// makes XmlSerializer deserialization fail.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute("BusCategoryId")]
    public Guid BusCategoryId { get; set; }
  };
}
