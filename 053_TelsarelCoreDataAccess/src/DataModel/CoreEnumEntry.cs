using System;
using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess.DataModel
{
  [Serializable]
  [System.Xml.Serialization.XmlRoot("EnumEntry")]
  public class CoreEnumEntry : CoreNotifyPropertyChanged
  {
    /// <summary>
    /// The index is kept as text, so ordering or comparing entries by index is textual unless a
    /// caller parses it.
    /// </summary>
    private string _index;
    private string _group;
    private string _label;
    private string _descriptor;

    /// <summary>
    /// Index of the enum entry in the enum field.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public string Index
    {
      // Index is bound as an XML attribute string and is not checked for being numeric or unique.
      get { return _index; }
      set { base.OnPropertyChanged(ref _index, value, "Index"); }
    }

    /// <summary>
    /// An optional name of a group the enum entry belongs to.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public string Group
    {
      get { return _group; }
      set { base.OnPropertyChanged(ref _group, value, "Group"); }
    }

    /// <summary>
    /// The label to be displayed in the UI for this enum entry.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public string Label
    {
      get { return _label; }
      set { base.OnPropertyChanged(ref _label, value, "Label"); }
    }

    /// <summary>
    /// An additional descriptor to be used in the UI selection as addition to <see cref="Label"/> for this enum entry.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public string Descriptor
    {
      get { return _descriptor; }
      set { base.OnPropertyChanged(ref _descriptor, value, "Descriptor"); }
    }
  }
}
