using System;

namespace Firmware_Loader
{
/// <summary>
/// Attaches a fixed text to an enum member; Program.GetStringValue reads it back.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
internal class StringValueAttribute : Attribute
{
  public StringValueAttribute(String value)
  {
    StringValue = value;
  }
  
  public String StringValue
  {
    get; protected set;
  }
}
}
