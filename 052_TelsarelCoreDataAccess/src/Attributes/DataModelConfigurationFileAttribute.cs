using System;

namespace Telsarel.Core.DataAccess.Attributes
{
  /// <summary>
  /// Attribute class is used for mark a class a data model.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public class DataModelConfigurationFileAttribute : Attribute
  {
    /// <summary>
    /// Data model constructor.
    /// </summary>
    /// <param name="filename">Filename of the data model</param>
    public DataModelConfigurationFileAttribute(string filename)
    {
      // Stored without any check, so null or empty names pass through.
      Filename = filename;
    }

    /// <summary>
    /// Internal getter, so only this assembly can read the file name back.
    /// </summary>
    internal string Filename { get; private set; }
  }
}
