/*
 * Plain XML-serializable record with root element BusCategory; its Guid id, name and communication
 * type are written as attributes, and it raises no change notifications.
 */
namespace Telsarel.Core.DataAccess.DataModel
{
  using System;
  using System.Xml.Serialization;

  /// <summary>
  /// BusCategory class
  /// </summary>
  [System.Serializable]
  [XmlRoot("BusCategory")]
  public class CoreBusCategory
  {
    [XmlAttribute("Id")]
    public Guid Id { get; set; }

    [XmlAttribute("Name")]
    public string Name { get; set; }

    [XmlAttribute("CommunicationType")]
    public string CommunicationType { get; set; }
  }
}
