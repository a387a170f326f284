/*
 * Marks a class with a file name, stored once by the constructor and readable only inside this
 * assembly.
 */
using System;

namespace Telsarel.Core.DataAccess.Attributes
{
  [AttributeUsage(AttributeTargets.Class)]
  public class DataModelConfigurationFileAttribute : Attribute
  {
    public DataModelConfigurationFileAttribute(string filename)
    {
      Filename = filename;
    }

    internal string Filename
    {
      get; private set;
    }
  }
}
