using System;
using System.Linq;
using System.Threading;
using Cynorix.Dtm;
using Telsarel.Dtm.Act20cGwt1.Shared.Definitions.Enumerations;
using Telsarel.Dtm.Act20cGwt1.Shared.Messages;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Xunit;

namespace Telsarel.Dtm.Act20c.Tests
{
    public class GwtStationConfigTests
    {
        [Fact]
        public void StationUpdateListsTheNewModuleAndSendsTheUpdateWord()
        {
            using (var host = new GwtHost())
            {
                // Slot 1 holds a CMT-10 module the reference list does not have yet (live list product code 151024).
                host.Device.HoldingRegisters[0x8702] = 0x0002;
                // The two registers form one 32-bit value, high word first: 0x0002 * 65536 +
                // 0x4DF0 = 131072 + 19952 = 151024.
                host.Device.HoldingRegisters[0x8703] = 0x4DF0;
                // The gateway signals the new module as a failure and its remote-bus link as a function check.
                host.Device.HoldingRegisters[0x804B] = (ushort)NE107PrimDiagStatus.Failure_Signal;
                host.Device.HoldingRegisters[0x8050] = (ushort)NE107PrimDiagStatus.FunctionCheck_Signal;
                host.GoOnline();
                var invokeId = Guid.NewGuid();
                // The diagnosis screen may be closed before its init request ran.
                host.Part<IUiMessageHandlerFactory>("MessageHandlerFactory").CreateUiMessageHandler(4, invokeId).Unregister();
                // Registers again under the same invoke id after that early unregister; the init
                // request below must still be answered.
                var diagnosis = host.Part<IUiMessageHandlerFactory>("MessageHandlerFactory").CreateUiMessageHandler(4, invokeId);
                // Maps each diagnosis item's Id to its configured flag; ToDictionary throws if two
                // items share an Id.
                var items = ((DiagnosisInitResponse)diagnosis.ProcessMessageAsync(new DiagnosisInitRequest(invokeId), CancellationToken.None).Result)
                    .GwtDiagnosisData.DiagnosisInfo.DiagnosisItems.ToDictionary(i => i.Id, i => i.ConfiguredStatusFlag);
                diagnosis.Unregister();
                Assert.Equal(StatusFlag.Failure, items["NE107PrimDiagStatus01NewCCDevice"]);
                Assert.Equal(StatusFlag.FunctionCheck, items["NE107PrimDiagStatus06NoLinkAtRemoteBus"]);
                // The station configuration handler reuses the invoke id now that the diagnosis
                // handler has been unregistered.
                var handler = host.Part<IUiMessageHandlerFactory>("MessageHandlerFactory").CreateUiMessageHandler(101, invokeId);

                var read = (ReadStationConfigurationResponse)handler.ProcessMessageAsync(new ReadStationConfigurationRequest(invokeId), CancellationToken.None).Result;
                // Single throws unless the comparison yields exactly one differing module.
                var detail = read.Details.Single();
                Assert.False(read.IsInSync);
                Assert.Equal(2, detail.Address);
                Assert.Equal("ACT20C-CMT-10-AO-RC", detail.ModuleType);

                Assert.IsType<UpdateStationConfigurationResponse>(handler.ProcessMessageAsync(new UpdateStationConfigurationRequest(invokeId), CancellationToken.None).Result);
                // A Modbus Write Multiple Registers PDU (function 16): start register 0x8041,
                // quantity 1, byte count 2, value 0x35EE.
                Assert.Contains(host.Device.Received, pdu => pdu.SequenceEqual(new byte[] { 16, 0x80, 0x41, 0, 1, 2, 0x35, 0xEE }));
                handler.Unregister();
            }
        }
    }
}
