/*
 * Drives the UI connector with one message sequence and checks that function 1 reaches the offline
 * handler and function 2 the online handler.
 */
using System;
using System.Linq;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Gui;
using SydaRio.DtmManager.ParameterExposure;
using Xunit;

namespace SydaRio.DtmManager.Tests
{
    public class UiMessageTests
    {
        private static ParameterUiInfo GetControlData(ModbusDeviceModel deviceModel, int functionId, string parameterId, DataSource source)
        {
            var invokeId = Guid.NewGuid();
            var pageId = deviceModel.OfflineDataset.DefaultParameterGroup.Id;
            var connector = deviceModel.UserInterfaceConnector;
            // The UI must be registered under invokeId before any message using that id is
            // processed.
            connector.RegisterUserInterface(functionId, invokeId);
            // Initialize, register the page, then ask for control data; all three use the default
            // parameter group as the page.
            var requests = new DtmRequestMessage[]
            {
                new InitializeDtmUiRequest(invokeId) { OperationMode = OperationMode.PageOrientedBlockMode },
                new RegisterPageRequest(invokeId) { PageId = pageId },
                new GetControlDataRequest(invokeId) { PageId = pageId, ParameterIds = new[] { parameterId }, DataSource = source }
            };

            var responses = connector.EndProcessMessages(connector.BeginProcessMessages(requests, null, null, null));

            // The last response answers the GetControlData request and is keyed by parameter id.
            return ((GetControlDataResponse)responses.Last()).ParameterInfos[parameterId];
        }

        [Fact]
        public void MessagesReachTheOfflineAndTheOnlineHandler()
        {
            var slave = new ModbusSlave();
            slave.Registers[10] = 215;
            var deviceModel = ModbusDeviceModel.Online(slave);

            // Function 1 reads Speed from the dataset (5); function 2 reads Temperature from the
            // device, that is register 10 of the slave (215).
            Assert.Equal(5, GetControlData(deviceModel, 1, "Speed", DataSource.FromDataSet).SerializedValue.Deserialize<int>());
            Assert.Equal(215u, GetControlData(deviceModel, 2, "Temperature", DataSource.FromDevice).SerializedValue.Deserialize<uint>());
        }
    }
}
