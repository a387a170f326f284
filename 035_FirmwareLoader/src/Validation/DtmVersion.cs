/*
 * Reads the version and parameterid values of a DTM from the registry through RegistryHelper.
 * FindRegistryKey looks up the subkey for a name; when one is found it fills MyDtmVersion and
 * MyParameterId and returns true, otherwise it returns false and leaves both properties as they
 * were.
 */
using System;
using Microsoft.Win32;

namespace Firmware_Loader.Validation
{
/// <summary>
/// Fetches registry values of installed Dtm.
/// </summary>
internal class DtmVersion
{
  #region properties
  internal String MyDtmVersion
  {
    get; private set;
  }

  internal String MyParameterId
  {
    get; private set;
  }
  #endregion

  #region methods
  private bool FindRegistryKey(String name)
  {
    bool   found = false;
    var rh = new RegistryHelper();
    RegistryKey rk = rh.FindSubKey(name);
    
    if (rk != null)
    {
      ReadVersion(rk);
      ReadParameterId(rk);

      found = true;
    }
    
    return found;
  }
  
  private void ReadVersion(RegistryKey rk)
  {
    if (rk != null)
    {
      var rh     = new RegistryHelper();
      MyDtmVersion = rh.GetSubKeyValue(rk, "version");
    }
  }
  
  private void ReadParameterId(RegistryKey rk)
  {
    if (rk != null)
    {
      var rh     = new RegistryHelper();
      MyParameterId = rh.GetSubKeyValue(rk, "parameterid");
    }
  }
  #endregion
}
}
