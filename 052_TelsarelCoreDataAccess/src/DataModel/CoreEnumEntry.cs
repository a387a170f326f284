/*
 * One enumeration entry whose index, group, label and descriptor are strings serialized as XML
 * attributes; each setter notifies through the base OnPropertyChanged.
 */
using System.Xml.Serialization;
using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess.DataModel
{
  /// <summary>
  /// EnumEntry class
  /// </summary>
  [XmlRoot("EnumEntry")]
  [System.Serializable]
  public class CoreEnumEntry : CoreNotifyPropertyChanged
  {
    /// <summary>
    /// Index is kept as text, so nothing here parses it or orders entries numerically.
    /// </summary>
    private string _index;
    private string _group;
    private string _label;
    private string _descriptor;

    [XmlAttribute]
    public string Index
    {
      get { return _index; }
      set { OnPropertyChanged(ref _index, value); }
    }

    [XmlAttribute]
    public string Group
    {
      get { return _group; }
      set { OnPropertyChanged(ref _group, value); }
    }

    [XmlAttribute]
    public string Label
    {
      get { return _label; }
      set { OnPropertyChanged(ref _label, value); }
    }

    [XmlAttribute]
    public string Descriptor
    {
      get { return _descriptor; }
      set { OnPropertyChanged(ref _descriptor, value); }
    }
  }
}
