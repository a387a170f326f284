using System;

namespace Telsarel.Core.DataAccess.Attributes
{
  /// <summary>
  /// Attribute class is used for mark a property as a data item.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
  public class DataItemAttribute : Attribute
  {
    /// <summary>
    /// DataItem constructor.
    /// </summary>
    /// <param name="parameter">The parameter</param>
    public DataItemAttribute(string parameter)
    {
      // Stored as given, with no null or empty check.
      Parameter = parameter;
    }

    /// <summary>
    /// Internal getter, so only this assembly can read the parameter name.
    /// </summary>
    internal string Parameter { get; private set; }
  }
}
