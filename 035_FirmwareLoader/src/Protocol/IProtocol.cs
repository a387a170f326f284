/*
 * Declares the text exchanged with the device and the contract a protocol follows. Each Commands
 * and MyResponse member carries its wire string in a StringValue attribute, which
 * Program.GetStringValue reads back; members count up from 0 in order and Invalid is pinned to -1.
 * An IProtocol turns a command into text with GetCommand, while Response parses a received line
 * and records ResponseState.
 */
using System;

namespace Firmware_Loader.Protocol
{
/// <summary>
/// Elements to be send to the device.
/// </summary>
enum Commands
{
  [StringValue("GDS")]  
  GetDeviceStatus,
  [StringValue("GDCI")] 
  GetDeviceHardwareVersion,
  [StringValue("GDSV")] 
  DeviceSoftwareVersion,
  [StringValue("SFU")]  
  StartFirmwareUpload,
  [StringValue("VNF")]  
  VerifyNewFirmware,
  [StringValue("RBL")]  
  RestartBootloader,
  [StringValue("SEF")]  
  StartErasingFlash,
  [StringValue("010606A4524275F0")]
  RestartIntoBootloaderModus,
  [StringValue("010300010001D5CA")]
  ModbusCommunication,
  [StringValue("Invalid")]
  Invalid = -1
};

/// <summary>
/// Elements received from the device.
/// </summary>
enum MyResponse
{
  [StringValue("ERR")]      
  Error,
  [StringValue("RBL")]      
  RestartBootloader,
  [StringValue("RFU")]      
  ReadyForUpload,
  [StringValue("SUC")]      
  Successfully,
  [StringValue("EFB")]      
  ErasingFlashBusy,
  [StringValue("ERE")]      
  ErrorCommand,
  [StringValue("DSV")]      
  DeviceHardwareVersion,
  [StringValue("DCI")]      
  DeviceSoftwareVersion,
  [StringValue("0103020000B844")]
  Modbus,
  [StringValue("NER")]      
  NoError,
  [StringValue("XModem1K")] 
  Xmodem1K ,
  [StringValue("Invalid")]
  Invalid = -1
}

interface IProtocol
{   
  MyResponse ResponseState
  {
    get;
    set;
  }
  
  String Response(string response);
  
  String GetCommand(Commands cmd);
}
}
