/*
 * Groups an identity record, a bus category and a list of type configurations under
 * DtmConfigurationInfo; none of them is created by default, so each may be null.
 */
namespace Telsarel.Core.DataAccess.DataModel
{
  using System.Collections.Generic;
  using System.Xml.Serialization;

  /// <summary>
  /// DtmConfigurationInfo class
  /// </summary>
  [XmlRoot("DtmConfigurationInfo")]
  [System.Serializable]
  public class CoreDtmConfigurationInfo
  {
    [XmlElement("IdentityInfo")]
    public CoreIdentityInfo CoreIdentityInfo { get; set; }

    [XmlElement("BusCategory")]
    public CoreBusCategory CoreBusCategory { get; set; }

    [XmlArray("TypeConfigurations")]
    [XmlArrayItem("TypeConfiguration")]
    public List<CoreTypeConfiguration> CoreTypeConfigurations { get; set; }
  }
}
