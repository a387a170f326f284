using Cynorix.Communication.Modbus;
using Telsarel.Dtm.Common.BusinessLogic.Communication;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic
{
    /// <summary>
    /// The gateway's own Modbus connection: shared by its message handlers, services and locking,
    /// and fed the parent communication by the Modbus communication controller.
    /// </summary>
    internal interface IInternalModbusCommunication : IInternalCommunicationAsync<ModbusTransactionRequest, ModbusTransactionResponse>,
                                                      ISubCommunicationController<IModbusCommunication>
    {
    }
}
