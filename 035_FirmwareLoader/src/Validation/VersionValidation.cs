/*
 * Decides whether a firmware update may go ahead by comparing the first image version in
 * FwFileInfos with DeviceVersion, and the package parameter id with the one stored for the
 * installed DTM in the registry. CheckAllVersions drives the check and asks the user through
 * Yes/No message boxes when the device is newer or the parameter ids differ. DeviceVersion must be
 * filled and FwFileInfos deserialized before it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Firmware_Loader.FirmwareImageInfos;
using Firmware_Loader.Properties;

namespace Firmware_Loader.Validation
{
/// <summary>
/// Provides the functionality to compare device versions with firmware image versions.
/// </summary>
internal class VersionValidation
{       
  /// <summary>
  /// CheckVersions treats a device version of 255.255.255 as equal to any image version.
  /// </summary>
  private readonly Version _noVersion = new Version(255, 255, 255);
 
  internal VersionValidation()
  {
    DeviceVersion = new List<Version>();
  }
  
  #region properties
  internal List<Version> DeviceVersion
  {
    get; set;
  }
  #endregion

  #region Methods
  private bool IsDeviceDtmVersionAvailable()
  {
    var rh = new RegistryHelper();
    Object rk;
    try
    {
      rk = rh.FindSubKey(Resources.DTMRegistryPath);
    }
    catch (Exception e)
    {
      // Only the message survives; the original exception type and stack trace are replaced by a
      // plain Exception.
      throw new Exception(e.Message);
    }
    return rk != null;
  }
  
  /// <summary>
  /// Fetches the firmware version from FwFileInfos.
  /// </summary>
  /// <param name="position">Position of the firmware to be checked.</param>
  /// <returns>String with the firmware version.</returns>
  private String GetFirmwareVersion(int position)
  {
    var imageInfos = FwFileInfos.Instance;

    // Position counts entries in the dictionary's enumeration order; a position past the end
    // yields an empty string.
    List<String> vers = imageInfos.ImageInformation.Select(pair => pair.Value.Version).ToList();
    
    if (vers.Count <= position)
    {
      return String.Empty;
    }
    
    return vers[position];
  }

  /// <summary>
  /// Fetches the hardware version from FwFileInfos.
  /// </summary>
  /// <returns>string with th hardware version.</returns>
  private String GetHardwareVersion(int numOfHw)
  {
    var imageInfos = FwFileInfos.Instance;

    List<String> vers = imageInfos.ImageInformation.Select(pair => pair.Value.RequiredHwVersion).ToList();

    if (vers.Count <= numOfHw)
    {
      return String.Empty;
    }
    
    return vers[numOfHw];
  }

  private String GetDeviceDtmParameterId()
  {
    var parameterId = String.Empty;
    var rh = new RegistryHelper();
    try
    {
      // Any failure here shows an information box and leaves the result as an empty string.
      parameterId = rh.GetSubKeyValue(rh.FindSubKey(Resources.DTMRegistryPath), Resources.DTMParameterID);
    }
    catch (Exception exception)
    {
      MessageBox.Show(Resources.DtmNotAvailableText, Resources.DtmNotAvailableTitle,
                      MessageBoxButtons.OK, MessageBoxIcon.Information);
      Console.WriteLine(exception.Message);
    }
    return parameterId;
  }

  /// <summary>
  /// Compares a list of versions with a list of device versions to check for validity.
  /// </summary>
  public String CheckAllVersions()
  {
    string result = Resources.UpdatePossible;
    DialogResult diaResult = DialogResult.None;
    
    List<Version> imageVers = GetFwImageVersions();
    // An empty list means the first image version was missing or unparsable, which
    // GetFwImageVersions has already reported.
    if (imageVers.Count == 0)
    {
      return TranslateResultToText(VerfiyVersionResult.Invalid);
    }
    String dId = GetDeviceDtmParameterId();

    if (imageVers.Count == 1)
    {
      for (int i = 0; i < imageVers.Count; i++)
      {
        // DeviceVersion needs at least one entry here, or indexing throws
        // ArgumentOutOfRangeException. Example: device 2.1.0 against image 2.0.5 gives Higher and
        // a Yes/No question; Lower and Equal pass without asking.
        VerfiyVersionResult res = CheckVersions(imageVers[i], DeviceVersion[i]);
        if (res == VerfiyVersionResult.Higher)
        {
          diaResult =
            ShowMessageBox(Program.GetStringValue(res) + " Do you wish to continue? "); // ask user to continue
        }
      }
    }

    // The parameter id is checked unless the user has already declined to continue past a higher
    // device version.
    if (diaResult != DialogResult.No)
    {
      if (!CheckParameterId(dId))
      {
        diaResult = ShowMessageBox("DTM is incompatible after update. Do you wish to continue?");
      }
    }

    // The last answer decides, so Yes to the first box and No to the second still aborts.
    result = DialogResult.No == diaResult ? "Update abort by user!" : Resources.UpdatePossible;
      
    return result;
  }

  private String GetFwImageParameterId()
  {
    return FwFileInfos.Instance.ParameterId;
  }
  #endregion

  #region private functions

  private List<Version> GetFwImageVersions()
  {
    List<Version> fwImageVersions = new List<Version>();

    try
    {
      // new Version throws for an empty or malformed string, for example when there are no images;
      // the error is shown and the list stays empty.
      fwImageVersions.Add(new Version(GetFirmwareVersion(0)));
    }
    catch (Exception exception)
    {
      MessageBox.Show("Versions incompatible! " + exception.Message);
    }
      
    return fwImageVersions;
  }
    
  private DialogResult ShowMessageBox(string text)
  {
    return MessageBox.Show(text, @"Information",
                           MessageBoxButtons.YesNo, MessageBoxIcon.Question);
  }

  private string TranslateResultToText(VerfiyVersionResult result)
  {
    string resultText;
    switch (result)
    {
    case VerfiyVersionResult.Higher:
      resultText = "Device version is higher.";
      break;
    case VerfiyVersionResult.Lower:
      resultText = "Device version is lower.";
      break;
    case VerfiyVersionResult.Equal:
      resultText = "Versions are equal.";
      break;
    default:
      resultText = "Update impossible - error.";
      break;
    }

    return resultText;
  }

  private VerfiyVersionResult CheckVersions(Version ver, Version deviceVer)
  {
    VerfiyVersionResult result = VerfiyVersionResult.Invalid;
    if (deviceVer.CompareTo(_noVersion) == 0)
    {
      result = VerfiyVersionResult.Equal;
    }
    else
    {
      // The comparison result is cast straight to the enum, whose Lower, Equal and Higher are -1,
      // 0 and 1.
      result = (VerfiyVersionResult) deviceVer.CompareTo(ver);
    }

    return result;
  }

  private bool CheckParameterId(String newParameterId)
  {
    // Case-sensitive; ParameterId must already be set by Deserialize, since it is dereferenced.
    return FwFileInfos.Instance.ParameterId.Equals(newParameterId);
  }
  #endregion
}
}
