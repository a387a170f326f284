using Fdt;
using Cynorix.Dtm;
using System;
using System.Collections.Generic;
using System.Linq;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.Shared;
using Telsarel.ModbusCouplerGtw.Dtm.DataAccess;
using Telsarel.Datatypes.URSystemBus;

namespace Telsarel.ModbusCouplerGtw.Dtm
{
    /// <summary>
    /// Register mapping of a child module: the module DTM publishes where its parameters lie in its system-bus
    /// data (bus mapping topic), and the coupler places them in its Modbus register areas.
    /// </summary>
    internal partial class ModbusCouplerGatewaySystemBusModTcpChildCommunication
    {
        /// <summary>
        /// Asks the child DTM, through the frame, for its bus mapping and gives each parameter its coupler
        /// registers: the area of its data group, the block of the module's slot (slot 1 is the first block)
        /// and its byte position inside the block.
        /// </summary>
        /// <param name="dtmSystemTag">The child module's DTM.</param>
        /// <param name="slot">The module's slot on the system bus.</param>
        private ModuleDataModbusRegMapping GetChildModuleModbusRegMappingInfo(Guid dtmSystemTag, byte slot)
        {
            var topology = CoreDeviceModel.DtmComponent.FrameApplication.Topology;
            IEnumerable<SystemBusParameterMappingInfo> parameterMappings;
            using (var child = topology.EndGetDtm(topology.BeginGetDtm(dtmSystemTag, null, null)))
            {
                var messaging = child.DtmMessaging;
                var responses = messaging.EndSendMessages(messaging.BeginSendMessages(
                    new FdtList<DtmRequestMessage> { new CoreRequestMessage(PrivateMessageTopics.GetBusMappingInfoTopic, null) }, null, null, null));
                parameterMappings = (IEnumerable<SystemBusParameterMappingInfo>)((ICoreResponseMessage)responses.First()).Payload;
            }

            var moduleMapping = new ModuleDataModbusRegMapping();
            foreach (var parameter in parameterMappings)
            {
                var dataGroup = parameter.DataGroup.ToEnum<ModbusCouplerGtwConstant.CouplerModuleDataTypes>();
                var area = ModbusCouplerGtwConstant.ModbusCouplerRegisterMapping[dataGroup];
                var blockStart = (ushort)(area.Item1 + (slot - 1) * (area.Item3 ?? 0));

                if (dataGroup == ModbusCouplerGtwConstant.CouplerModuleDataTypes.ModuleInformation)
                {
                    // One identification object per module; the parameter is the n-th of its comma-separated
                    // fields, each 8 bytes in the module's data.
                    moduleMapping.ModuleDataModbusRegMappingDetails.Add(parameter.Parameter,
                        (dataGroup, parameter.ParameterType, blockStart, null, area.Item4, area.Item5, (byte)(parameter.BytePosition / 8), null, null));
                    continue;
                }

                // Whole registers are read as they are (start 16); a shorter field is cut out of its register
                // from its bit offset.
                var wholeRegisters = parameter.BitLength % 16 == 0;
                moduleMapping.ModuleDataModbusRegMappingDetails.Add(parameter.Parameter,
                    (dataGroup, parameter.ParameterType, (ushort)(blockStart + parameter.BytePosition / 2),
                     (byte)Math.Max(1, parameter.BitLength / 16), area.Item4, area.Item5, null,
                     (byte)(wholeRegisters ? 16 : parameter.BytePosition % 2 * 8 + parameter.Offset), parameter.BitLength));
            }

            return moduleMapping;
        }
    }
}
