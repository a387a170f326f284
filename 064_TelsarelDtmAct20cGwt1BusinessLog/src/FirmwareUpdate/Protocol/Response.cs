/*
 * Lists the replies of the firmware update protocol, each tied by a StringValue attribute to a
 * fixed string. Besides Invalid, three strings also appear in Commands (RBL, SEF and one raw
 * string), so the same string maps to a value in each enum.
 */
using StringValueAttribute = Telsarel.Dtm.Act20cGwt1.BusinessLogic.FirmwareUpdate.Protocol.StringValueAttribute;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.FirmwareUpdate.Protocol
{
  internal enum Response
  {
    [StringValue("Invalid")]
    Invalid = -1,

    [StringValue("ERR")]
    Error = 0,

    [StringValue("RBL")]
    RestartBootloader = 1,

    [StringValue("RFU")]
    ReadyForUpload = 2,

    [StringValue("SUC")]
    Successfully = 3,

    [StringValue("EFB")]
    ErasingFlashBusy = 4,

    [StringValue("RER")]
    ErrorCommand = 5,

    [StringValue("DSV")]
    DeviceHardwareVersion = 6,

    [StringValue("DCI")]
    DeviceSoftwareVersion = 7,

    [StringValue("0106803F3E960008")]
    Modbus = 8,

    [StringValue("NER")]
    NoError = 9,

    [StringValue("XModem1K")]
    Xmodem1K = 10,

    [StringValue("SEF")]
    EraseFlash = 11,
  }
}
