using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Telsarel.Datatypes.Cbx.Communication;
using ConnectRequest = Cynorix.Communication.ConnectRequest;

namespace Telsarel.Dtm.TorteVo.BusinessLogic.Communication.CbxAdapters
{
    /// <summary>
    /// The connection part of the transformer: a Modbus connect becomes a CBX connect to this device,
    /// a CBX disconnect response a Modbus one.
    /// </summary>
    internal partial class ModbusToCbxTransformer
    {
        public ConnectRequest TransformConnectRequest(ConnectRequest request)
        {
            var modbusRequest = (ModbusConnectRequest)request;
            return new CbxConnectRequest(modbusRequest.DtmSystemTag, _deviceId);
        }

        public DisconnectResponse TransformDisconnectResponse(DisconnectResponse response)
        {
            return new ModbusDisconnectResponse(response.CommunicationReference);
        }
    }
}
