/*
 * Marks a property with a parameter string that only code in this assembly can read back.
 */
using System;

namespace Telsarel.Core.DataAccess.Attributes
{
  [AttributeUsage(AttributeTargets.Property)]
  public class DataItemAttribute : Attribute
  {
    public DataItemAttribute(string parameter)
    {
      Parameter = parameter;
    }

    internal string Parameter
    {
      get; private set;
    }

  }
}
