/*
 * Lists the commands of the firmware update protocol, each tied by a StringValue attribute to a
 * fixed string. Most strings are short letter codes, two are raw strings, and Invalid stands for
 * an unknown command.
 */
using StringValueAttribute = Telsarel.Dtm.Act20cGwt1.BusinessLogic.FirmwareUpdate.Protocol.StringValueAttribute;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.FirmwareUpdate.Protocol
{
  internal enum Commands
  {
    [StringValue("Invalid")]
    Invalid = -1,

    [StringValue("GDS")]
    GetDeviceStatus = 0,

    [StringValue("GDCI")]
    GetDeviceHardwareVersion = 1,

    [StringValue("GDSV")]
    DeviceSoftwareVersion = 2,

    [StringValue("SFU")]
    StartFirmwareUpload = 3,

    [StringValue("VNF")]
    VerifyNewFirmware = 4,

    [StringValue("RBL")]
    RestartBootloader = 5,

    [StringValue("SEF")]
    StartErasingFlash = 6,

    [StringValue("0106803F3E960008")]
    RestartIntoBootloaderModus = 7,

    [StringValue("010300010001D5CA")]
    ModbusCommunication = 8,
  }
}
