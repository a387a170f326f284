using System;
using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess.DataModel
{
  /// <summary>
  /// All five attributes are plain strings; the values are not checked here against existing data
  /// item names or attribute names.
  /// </summary>
  [Serializable]
  [System.Xml.Serialization.XmlRoot("DataItemDependency")]
  public class CoreDataItemDependency : CoreNotifyPropertyChanged
  {
    /// <summary>
    /// These fields stay null when their attribute is missing in the XML, because they have no
    /// initializers.
    /// </summary>
    private string _changeSource;
    private string _observeValue;
    private string _changeTarget;
    private string _attribute;
    private string _newAttributeValue;

    /// <summary>
    /// Name of the data item which has an impact on other data items.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public string ChangeSource
    {
      get { return _changeSource; }
      set { base.OnPropertyChanged(ref _changeSource, value, "ChangeSource"); }
    }

    /// <summary>
    /// Value to be compared to <see cref="ChangeSource"/> to define if <see cref="ChangeTarget"/> attribute <see cref="Attribute"/> has to be set to <see cref="NewAttributeValue"/>.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public string ObserveValue
    {
      // The comparison against the source value is carried out outside this class; only the raw
      // text is stored.
      get { return _observeValue; }
      set { base.OnPropertyChanged(ref _observeValue, value, "ObserveValue"); }
    }

    /// <summary>
    /// Name of the data item where the attribute should be set.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public string ChangeTarget
    {
      get { return _changeTarget; }
      set { base.OnPropertyChanged(ref _changeTarget, value, "ChangeTarget"); }
    }

    /// <summary>
    /// Attribute name which has to be set depending on the comparison between <see cref="ChangeSource"/> and <see cref="ObserveValue"/>.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public string Attribute
    {
      // The attribute is named by text, so renaming a CoreDataItem property breaks dependencies
      // that name it.
      get { return _attribute; }
      set { base.OnPropertyChanged(ref _attribute, value, "Attribute"); }
    }

    /// <summary>
    /// New value of the attribute in case of matching the condition of <see cref="ObserveValue"/> with the value of the <see cref="ChangeSource"/>.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public string NewAttributeValue
    {
      get { return _newAttributeValue; }
      set { base.OnPropertyChanged(ref _newAttributeValue, value, "NewAttributeValue"); }
    }

  }
}
