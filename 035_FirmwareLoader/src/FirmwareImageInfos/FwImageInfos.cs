/*
 * Plain record for one firmware image; every field, even FileSize and UseForUpdate, is kept as
 * text, and FwFileInfos.ImageInformation maps keys to these records.
 */
namespace Firmware_Loader.FirmwareImageInfos
{
/// <summary>
/// Is used to store firmware image information.
/// </summary>
internal class FwImageInfos
{
  #region properties
  internal string Name
  {
    get; set;
  }

  internal string Description
  {
    get; set;
  }

  internal string Version
  {
    get; set;
  }

  internal string RequiredHwVersion
  {
    get; set;
  }

  internal string Target
  {
    get; set;
  }

  internal string FileSize
  {
    get; set;
  }

  internal string FileType
  {
    get; set;
  }

  internal string UseForUpdate
  {
    get; set;
  }
  #endregion
}
}
