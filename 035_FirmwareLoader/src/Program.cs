using System;
using System.Windows.Forms;
using Firmware_Loader.UIs;

namespace Firmware_Loader
{
internal static class Program
{
  /// <summary>
  /// Der Haupteinstiegspunkt für die Anwendung.
  /// </summary>
  [STAThread]
  static void Main()
  {
    Application.EnableVisualStyles();
    Application.SetCompatibleTextRenderingDefault(false);
    Application.Run(new MainWindow());
  }
  
  /// <summary>
  /// Will get the string value for a given enums value, this will only work if you assign the StringValue attribute to the items in your enum.
  /// </summary>
  public static string GetStringValue(this Enum value)
  {
    // Get the type
    // Get the field info for the current value
    // Get the custom attributes for the field
    StringValueAttribute[] attribs;
    
    try
    {
      Type type = value.GetType();
      // This assumes ToString gives a defined member name. For an undefined value, GetField
      // returns null and the next line throws.
      System.Reflection.FieldInfo fieldInfo = type.GetField(value.ToString());
      attribs = fieldInfo.GetCustomAttributes(typeof (StringValueAttribute), false) as StringValueAttribute[];
    }
    catch (Exception e)
    {
      throw new Exception(e.Message);
    }
    

    // Return the first if there was a match.
    return attribs != null && attribs.Length > 0 ? attribs[0].StringValue : null;
  }
}
}
