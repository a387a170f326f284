/*
 * Maps Commands values to strings, handles reply strings, and exposes a settable reply state.
 */
namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.FirmwareUpdate.Protocol
{
  internal interface IProtocol
  {
    Response ResponseState { get; set; }
    string GetCommand(Commands cmd);
    string Response(string response);
  }
}
