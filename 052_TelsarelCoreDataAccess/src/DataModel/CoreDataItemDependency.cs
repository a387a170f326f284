/*
 * XML record with root DataItemDependency made of five string attributes: change source, observed
 * value, change target, attribute name and new attribute value. Each setter hands its backing
 * field by reference to the base OnPropertyChanged.
 */
namespace Telsarel.Core.DataAccess.DataModel
{
  using System.Xml.Serialization;
  using Shared;

  /// <summary>
  /// DataItemDependency class
  /// </summary>
  [XmlRoot("DataItemDependency")]
  [System.Serializable]
  public class CoreDataItemDependency : CoreNotifyPropertyChanged
  {
    /// <summary>
    /// All five fields start null, so one left unset is omitted from the serialized XML.
    /// </summary>
    private string _changeSource;
    private string _observeValue;
    private string _changeTarget;
    private string _attribute;
    private string _newAttributeValue;

    [XmlAttribute]
    public string ChangeSource
    {
      get { return _changeSource; }
      set { OnPropertyChanged(ref _changeSource, value); }
    }

    [XmlAttribute]
    public string ObserveValue
    {
      get { return _observeValue; }
      set { OnPropertyChanged(ref _observeValue, value); }
    }

    [XmlAttribute]
    public string ChangeTarget
    {
      get { return _changeTarget; }
      set { OnPropertyChanged(ref _changeTarget, value); }
    }

    [XmlAttribute]
    public string Attribute
    {
      get { return _attribute; }
      set { OnPropertyChanged(ref _attribute, value); }
    }

    [XmlAttribute]
    public string NewAttributeValue
    {
      get { return _newAttributeValue; }
      set { OnPropertyChanged(ref _newAttributeValue, value); }
    }
  }
}
