/*
 * Text protocol over the device link: GetCommand remembers the last command in CommState and
 * returns its attribute string, and Response parses replies of the form prefix:code, updating
 * ResponseState when the code is known.
 */
using System.Collections.Generic;
using System.Linq;

namespace Firmware_Loader.Protocol
{
/// <summary>
/// This is the protocol to communicate with the device.
/// </summary>
internal class OwnProtocol : IProtocol
{
  internal OwnProtocol()
  {
    CommState    = Commands.GetDeviceStatus;
    CommState    = Commands.ModbusCommunication;
  }
  
  internal Commands CommState
  {
    get;
    private set;
  }

  public MyResponse ResponseState
  {
    get;
    set;
  }

  public string GetCommand(Commands cmd)
  {
    CommState   = cmd;
    return Program.GetStringValue(cmd);
  }

  public string Response(string response)
  {
    string responseStr = string.Empty;
    List<string> responseArray = new List<string>();

    if (!string.IsNullOrEmpty(response))
    {
      responseArray = response.Split(':').ToList();

      // Example: DS:RFU returns RFU and sets ReadyForUpload; DS:XYZ returns XYZ but leaves
      // ResponseState as it was; DS:A:B or an unknown prefix yields an empty string.
      if (responseArray.Count == 2 && IsCommand(responseArray[0]))
      {
        responseStr = responseArray[1];
        SetResponseState(responseArray[1]);
      }
      else if (response.Equals(Program.GetStringValue(MyResponse.Modbus)))
      {
        responseStr = response;
        ResponseState = MyResponse.Modbus;
      }
    }

    return responseStr;
  }

  private bool IsCommand(string cmd)
  {
    return cmd.Equals("DS") || cmd.Equals("DSV") || cmd.Equals("DCI") || cmd.Equals("RER");
  }

  private void SetResponseState(string respnose)
  {
    foreach(MyResponse response in MyResponse.GetValues(typeof(MyResponse)))
    {
      // Matching is exact and case-sensitive against each member's attribute string.
      if (respnose.Equals(Program.GetStringValue(response)))
      {
        ResponseState = response;
        break;
      }
    }
  }
}
}
