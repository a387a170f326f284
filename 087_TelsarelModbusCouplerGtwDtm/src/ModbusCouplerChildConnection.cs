/*
 * Child connection that adds a register mapping to the core connection's address, abort callback
 * and communication reference, so code holding the connection can reach the module's Modbus
 * layout.
 */
using Cynorix.Communication;
using Cynorix.Dtm.Network;

using Telsarel.Core.Interfaces;

namespace Telsarel.ModbusCouplerGtw.Dtm
{
    public class ModbusCouplerChildConnection : CoreChildConnection
    {
        /// <summary>
        /// A public mutable field, set from the constructor argument without copying or a null
        /// check.
        /// </summary>
        public ModuleDataModbusRegMapping ModuleDataModbusRegMapping;

        #region Constructor
        public ModbusCouplerChildConnection(ProtocolDeviceAddress address, AbortCallback abortCallback, System.Guid communicationReference, ModuleDataModbusRegMapping moduleDataModbusRegMapping)
            : base(address, abortCallback, communicationReference)
        {
            ModuleDataModbusRegMapping = moduleDataModbusRegMapping;
        }
        #endregion
    }
}
