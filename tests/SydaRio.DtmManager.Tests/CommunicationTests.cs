/*
 * Checks the Modbus device model's communication paths against an in-memory slave: a communication
 * job and the device-data interface reading Temperature and writing Setpoint, a connection request
 * that must fail when the parent channel refuses to connect, and a service job that must not
 * resend requests it already sent. As the asserts show, register 10 backs Temperature and register
 * 11 backs Setpoint.
 */
using System;
using System.Linq;
using Cynorix.Communication.Modbus;
using Cynorix.Datatypes;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.DataAccess;
using Fdt;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.Communication.Modbus;
using SydaRio.DtmManager.DtmUiMessages.Modbus;
using SydaRio.DtmManager.Parameter.Types.Online;
using Xunit;

namespace SydaRio.DtmManager.Tests
{
    public class CommunicationTests
    {
        [Fact]
        public void CommunicationJobReadsAndWritesThroughTheBusMapping()
        {
            var slave = new ModbusSlave();
            slave.Registers[10] = 215;
            var deviceModel = ModbusDeviceModel.Online(slave);
            // The write takes its value from the working copy and the read result lands there, so
            // Setpoint is set in it before the job runs.
            var workingCopy = deviceModel.OnlineDataset.CreateWorkingCopy();
            ((UIntOnlineParameter)workingCopy.ParameterAccess.GetParameter("Setpoint")).Value = 300;

            var job = new CommunicationJob(deviceModel, workingCopy, DtmOperationExecutionType.Synchronous);
            job.AddReadRequest(new ParameterReadRequest { ParameterId = "Temperature" });
            job.AddWriteRequest(new ParameterWriteRequest { ParameterId = "Setpoint" });
            // EndExecute on the BeginExecute result waits until the synchronous job has finished.
            job.EndExecute(job.BeginExecute(null, null, null));

            Assert.Equal(215u, ((UIntOnlineParameter)workingCopy.ParameterAccess.GetParameter("Temperature")).Value);
            Assert.Equal(300, slave.Registers[11]);
        }

        [Fact]
        public void ConnectRefusedAtOnceFailsTheConnectionRequest()
        {
            var deviceModel = new ModbusDeviceModel();
            // Built by hand rather than through Online so the parent channel can be told to refuse
            // the connect.
            deviceModel.Initialize(TestDeviceModel.CreateComponent(new ParentChannel(new ModbusSlave(), refuseConnect: true)), DatasetState.NewInstance, null, null);
            deviceModel.CommunicationController.StartCommunication(ConnectMode.Normal);

            var provider = deviceModel.CommunicationProvider;
            var connection = provider.BeginGetConnection(null, null);

            // The 5000 ms limit makes a request left waiting fail with this message instead of
            // hanging the test.
            Assert.True(connection.AsyncWaitHandle.WaitOne(5000), "The connection request still waits for a connect the parent channel refused.");
            // Ending the request must surface the refused connect as FdtOperationFailedException.
            Assert.Throws<FdtOperationFailedException>(() => provider.EndGetConnection(connection));
        }

        [Fact]
        public void DeviceDataReadsAndWritesTheDevice()
        {
            var slave = new ModbusSlave();
            slave.Registers[10] = 42;
            var deviceData = (TestDeviceData)ModbusDeviceModel.Online(slave).DeviceData;

            // Each Begin/End pair completes before the next starts, so the read sees 42 before the
            // write happens.
            var read = deviceData.EndRead(deviceData.BeginRead(new FdtList<ReadRequest>(new ReadRequest("Temperature")), null, null, null));
            var written = deviceData.EndWrite(deviceData.BeginWrite(new FdtList<WriteRequest>(new WriteRequest("Setpoint", new UIntValue(77))), null, null, null));

            Assert.Equal(42u, read.Single().DataValue.Value);
            // A null ErrorInfo marks the write as succeeded.
            Assert.Null(written.Single().ErrorInfo);
            Assert.Equal(77, slave.Registers[11]);
        }

        [Fact]
        public void ModbusServiceJobSendsEachQueuedRequestOnce()
        {
            var slave = new ModbusSlave();
            var deviceModel = ModbusDeviceModel.Online(slave);
            var job = new ModbusServiceCommunicationJob(deviceModel.CommunicationProvider, deviceModel.DtmComponent.DtmOperation);

            job.AddModbusServiceRequest(new ModbusServiceRequest(Guid.NewGuid(), new ModbusWriteSingleRegisterRequest { Id = "first", OutputAddress = 20, SingleRegister = 1 }));
            job.EndExecute(job.BeginExecute(null, null, null));
            // Queued only after the first run completed; the slave must then see each ID once and
            // in order, and the second run must return only the second response.
            job.AddModbusServiceRequest(new ModbusServiceRequest(Guid.NewGuid(), new ModbusWriteSingleRegisterRequest { Id = "second", OutputAddress = 21, SingleRegister = 2 }));
            var responses = job.EndExecute(job.BeginExecute(null, null, null));

            Assert.Equal(new[] { "first", "second" }, slave.RequestIds);
            Assert.Equal("second", responses.Single().ModbusResponse.Id);
        }
    }
}
