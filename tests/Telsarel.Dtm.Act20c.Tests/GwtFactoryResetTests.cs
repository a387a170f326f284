/*
 * Runs a factory reset through UI function 103 against a simulated gateway and checks what the DTM
 * does before and after the reset. Command handlers on the simulated registers restore the device
 * tag and raise the configuration hash when the option word arrives. They also count restarts. The
 * request is passed through a DataContractSerializer before the handler gets it. The test then
 * checks that the restart happened once and that the changed settings were read back.
 */
using System;
using System.Threading;
using Telsarel.Dtm.Act20cGwt1.Shared.Definitions.Enumerations;
using Telsarel.Dtm.Act20cGwt1.Shared.Messages;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Xunit;

namespace Telsarel.Dtm.Act20c.Tests
{
    public class GwtFactoryResetTests
    {
        [Fact]
        public void FactoryResetSendsTheOptionWordReloadsTheChangedSettingsAndRestartsTheGateway()
        {
            using (var host = new GwtHost())
            {
                // The device tag starts as "GW-1" in the 16-character text at 0x8015, so the reset
                // can be seen clearing it.
                host.Text(0x8015, "GW-1", 16);
                var restarts = 0;
                // The gateway: OPC1 (0x43A9) restores all settings but the network ones, which changes its
                // configuration hash; 0xA4CD on the reset register restarts it.
                host.Device.Commands[0x8040] = word =>
                {
                    // Any other option word leaves the simulated settings as they are.
                    if (word != 0x43A9) return;
                    host.Text(0x8015, "", 16);
                    // Setting 0x803D to 1 stands for the changed configuration hash, which the
                    // test reads back as GatewayConfigHashValue.
                    host.Device.HoldingRegisters[0x803D] = 1;
                };
                // Only the word 0xA4CD counts as a restart, so the test can check it was sent
                // exactly once.
                host.Device.Commands[0x803F] = word => restarts += word == 0xA4CD ? 1 : 0;
                host.GoOnline();
                var invokeId = Guid.NewGuid();
                // The handler for UI function 103 is taken straight from the message handler
                // factory, with no user interface connection in between.
                var handler = host.Part<IUiMessageHandlerFactory>("MessageHandlerFactory").CreateUiMessageHandler(103, invokeId);

                // The screen's request reaches the business logic through the data contract serializer.
                var serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(Cynorix.Dtm.DtmRequestMessage), host.Core.UserInterfaceConnector.KnownMessageTypes);
                var stream = new System.IO.MemoryStream();
                serializer.WriteObject(stream, new RestoreFactoryDefaultsRequest(invokeId, RestoreFactoryDefaultsOptions.AllSettingsExceptNetwork));
                stream.Position = 0;

                var response = (RestoreFactoryDefaultsResponse)handler.ProcessMessageAsync(
                    (RestoreFactoryDefaultsRequest)serializer.ReadObject(stream), CancellationToken.None).Result;

                Assert.Null(response.ErrorDescription);
                Assert.Equal(1, restarts);
                Assert.Equal("", host.Online.ParameterAccess.GetParameterValue<string>("DeviceTag"));
                // Reading back "" and 1 shows that the DTM reloaded these values from the device
                // after the reset, instead of keeping its earlier values.
                Assert.Equal(1u, host.Online.ParameterAccess.GetParameterValue<uint>("GatewayConfigHashValue"));
            }
        }
    }
}
