using System.Xml.Serialization;
using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess.DataModel
{
  /// <summary>
  /// FunctionItem class
  /// </summary>
  [XmlRoot("FunctionItem")]
  [System.Serializable]
  public class CoreFunctionItem
  {
    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="CoreFunctionItem" /> is default.
    /// </summary>
    /// <value><c>true</c> if default; otherwise, <c>false</c>.</value>
    [XmlAttribute("Default")]
    public bool Default { get; set; }

    /// <summary>
    /// Gets or sets the function id.
    /// </summary>
    /// <value>The function id.</value>
    [XmlAttribute("FunctionId")]
    public int FunctionId { get; set; }

    /// <summary>
    /// Gets or sets the label.
    /// </summary>
    /// <value>The label.</value>
    [XmlAttribute("Label")]
    public string Label { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="CoreFunctionItem" /> is enabled offline.
    /// </summary>
    /// <value><c>true</c> if enabled offline; otherwise, <c>false</c>.</value>
    [XmlAttribute("EnabledOffline")]
    public bool EnabledOffline { get; set; }

    /// <summary>
    /// Gets or sets the user account.
    /// </summary>
    /// <value>The user account.</value>
    [XmlAttribute("UserAccount")]
    public UserAccount UserAccount { get; set; }

    /// <summary>
    /// Gets or sets the application id.
    /// </summary>
    /// <value>The application id.</value>
    [XmlAttribute("ApplicationId")]
    public string ApplicationId { get; set; }

    /// <summary>
    /// Gets or sets the descriptor.
    /// </summary>
    /// <value>The descriptor.</value>
    [XmlAttribute("Descriptor")]
    public string Descriptor { get; set; }

    /// <summary>
    /// Gets or sets the enabled.
    /// </summary>
    /// <value>The enabled.</value>
    [XmlIgnore]
    public string Enabled { get; set; }
  }
}
