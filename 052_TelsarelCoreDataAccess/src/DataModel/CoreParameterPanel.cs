/*
 * Named panel with root ParameterPanel that lists CoreField entries inside a Fields element;
 * setters notify through the base OnPropertyChanged.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess.DataModel
{
  /// <summary>
  /// ParameterPanel class
  /// </summary>
  [XmlRoot("ParameterPanel")]
  [System.Serializable]
  public class CoreParameterPanel : CoreNotifyPropertyChanged
  {
    private string _name;
    private List<CoreField> _fields;

    /// <summary>
    /// CoreParameterPanel constructor
    /// </summary>
    public CoreParameterPanel()
    {
      // Starts empty, not null. Each field serializes only MapsToParameter; its DataItem link is
      // ignored by XML and has to be set after loading.
      Fields = new List<CoreField>();
    }

    [XmlAttribute]
    public string Name
    {
      get { return _name; }
      set { OnPropertyChanged(ref _name, value); }
    }

    [XmlArray("Fields")]
    [XmlArrayItem("Field")]
    public List<CoreField> Fields
    {
      get { return _fields; }
      set { OnPropertyChanged(ref _fields, value); }
    }
  }
}
