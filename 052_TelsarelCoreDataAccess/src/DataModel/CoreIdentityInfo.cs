/*
 * Plain XML record with root IdentityInfo: a Guid id plus name, vendor and version strings as
 * attributes, with no change notification.
 */
namespace Telsarel.Core.DataAccess.DataModel
{
  using System;
  using System.Xml.Serialization;

  /// <summary>
  /// IdentityInfo class
  /// </summary>
  [XmlRoot("IdentityInfo")]
  [System.Serializable]
  public class CoreIdentityInfo
  {
    [XmlAttribute("Id")]
    public Guid Id { get; set; }

    [XmlAttribute("Name")]
    public string Name { get; set; }

    [XmlAttribute("Vendor")]
    public string Vendor { get; set; }

    [XmlAttribute("Version")]
    public string Version { get; set; }
  }
}
