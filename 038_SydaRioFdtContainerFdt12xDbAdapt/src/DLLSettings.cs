using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Configuration;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
  /// <summary>
  /// Reads values from the XML .config file that sits next to this assembly. The file is loaded
  /// once and shared by all callers.
  /// </summary>
  internal class DLLSettings
  {
    protected static XmlDocument _dllSettingReader;
    private static bool _loadSettingFileFailed = false;

    /// <summary>
    /// This method reads a configuration setting from the DLL's configuration file.
    /// </summary>
    /// <param name="xPath">Upper x path into the file's xml structure.</param>
    /// <param name="defaultValue">Default value, which is used, if configuration file isn't available.
    /// </param>
    /// <returns>Configuration setting</returns>
    public static String ReadSetting(String xPath, String defaultValue)
    {
      XmlDocument reader = GetDLLSettingReader();
      if (reader == null)
        return defaultValue;
      try
      {
        XmlNode node = reader.SelectSingleNode(xPath);
        if (node == null)
          return defaultValue;
        XmlNode valueNode = node.SelectSingleNode("@value");
        if (valueNode == null)
          return defaultValue;
        return valueNode.Value;
      }
      catch
      {
        return defaultValue;
      }
    }

    /// <summary>
    /// This method tests, if the configuration file is available and creates a XML reader for
    /// accessing it's values.
    /// </summary>
    /// <returns>XML reader for accessing the configuration file's settings. Or null, if file isn't
    /// available.</returns>
    protected static XmlDocument GetDLLSettingReader()
    {
      // After one failed or missing load, the file is never tried again for the life of the
      // process.
      if (_loadSettingFileFailed)
        return null;
      String settingsFile = String.Empty;
      try
      {
        if (_dllSettingReader == null)
        {
          // The Uri turns the assembly location into a plain local file path, for example
          // C:\bin\X.dll plus .config.
          Uri uri = new Uri(new StringBuilder(Assembly.GetExecutingAssembly().Location)
            .Append(".config").ToString());
          settingsFile = uri.LocalPath;
          if (File.Exists(settingsFile))
          {
            _dllSettingReader = new XmlDocument();
            _dllSettingReader.XmlResolver = null;
            _dllSettingReader.Load(settingsFile);
          }
          else
            _loadSettingFileFailed = true;
        }
        return _dllSettingReader;
      }
      catch (Exception ex)
      {
        _dllSettingReader = null;
        _loadSettingFileFailed = true;
        // Only the first failing call throws. Later calls return null, and ReadSetting then falls
        // back to its defaults.
        throw new Exception(new StringBuilder(
                            "Can't load configuration file: ").Append(settingsFile).ToString(),
                            ex);
      }
    }
  }
}
