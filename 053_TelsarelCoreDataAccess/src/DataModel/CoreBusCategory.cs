/*
 * Holds one BusCategory XML element, whose Id, Name and Type attributes fill these three
 * properties.
 */
using System;

namespace Telsarel.Core.DataAccess.DataModel
{
  [Serializable]
  [System.Xml.Serialization.XmlRoot("BusCategory")]
  public class CoreBusCategory
  {
    [System.Xml.Serialization.XmlAttribute("Id")]
    public Guid Id { get; set; }

    [System.Xml.Serialization.XmlAttribute("Name")]
    public string Name { get; set; }

    /// <summary>
    /// The XML name Type is fixed here, so renaming the property leaves the file format unchanged.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute("Type")]
    public string CommunicationType { get; set; }
  }
}
