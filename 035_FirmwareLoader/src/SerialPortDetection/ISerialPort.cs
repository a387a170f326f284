using System.Collections.Generic;
using System.IO.Ports;

namespace Firmware_Loader.SerialPortDetection
{
public delegate void ChangedEventHandler(object sender, System.EventArgs e);
  
interface ISerialPort
{
  /// <summary>
  /// Serial communication port.
  /// </summary>
  SerialPort MySerialPort
  {
    get;
    set;
  }

  /// <summary>
  /// list of available ports.
  /// </summary> 
  List<string> CbxPorts
  {
    get;
    set;
  }

  /// <summary>
  /// received messages from the device.
  /// </summary>
  List<string> Receive
  {
    get;
    set;
  }

  
  void   SetPortProperties();
  
  Dictionary<string, string> BuildPortNameHash(string[] portsToMap);

  string Send2Port(string text);

  void   Switch2ProtocolType();

  void   RemoveHandler();
}
}
