/*
 * Plain XML record with root DeviceIdentInfo, holding the bus protocol version and the software
 * and hardware revisions as string attributes, with no change notification.
 */
namespace Telsarel.Core.DataAccess.DataModel
{
  using System.Xml.Serialization;

  /// <summary>
  /// DeviceIdentInfo class
  /// </summary>
  [XmlRoot("DeviceIdentInfo")]
  [System.Serializable]
  public class CoreDeviceIdentInfo
  {
    [XmlAttribute("BusProtocolVersion")]
    public string BusProtocolVersion { get; set; }

    [XmlAttribute("SoftwareRevision")] 
    public string SoftwareRevision { get; set; }

    [XmlAttribute("HardwareRevision")] 
    public string HardwareRevision { get; set; }
  }
}
