/*
 * Name-and-value pair of strings with root ProtocolEntry, both serialized as XML attributes and
 * both null until set; setters notify through the base OnPropertyChanged.
 */
using System.Xml.Serialization;
using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess.DataModel
{
  /// <summary>
  /// ProtocolEntry class
  /// </summary>
  [XmlRoot("ProtocolEntry")]
  [System.Serializable]
  public class CoreProtocolEntry : CoreNotifyPropertyChanged
  {
    private string _name;
    private string _value;

    [XmlAttribute]
    public string Name
    {
      get { return _name; }
      set { OnPropertyChanged(ref _name, value); }
    }

    [XmlAttribute]
    public string Value
    {
      get { return _value; }
      set { OnPropertyChanged(ref _value, value); }
    }
  }
}
