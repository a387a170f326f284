/*
 * Unit tests for the shared DTM business logic, each driving one component through in-memory
 * fakes. They cover the device lock and its release, reference-counted cyclic updates, restarting
 * and stopping the online data update service, applying an offline working copy, initialising an
 * online UI, and a CSV round trip. Much of this work finishes on other threads, so the tests poll
 * with Wait.Until before asserting. The fakes count calls or hold values in public fields that the
 * tests read and change directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Xunit;

namespace Telsarel.Dtm.Common.Tests
{
    public class BusinessLogicJobsTests
    {
        /// <summary>A locking service over a device whose lock register is a field.</summary>
        private class RegisterLockingService : LockingServiceAsyncBase<ModbusTransactionRequest, ModbusTransactionResponse>
        {
            /// <summary>
            /// Stands for the device's lock register: reads return it and accepted writes overwrite
            /// it.
            /// </summary>
            public ushort Register;
            /// <summary>
            /// While true, every write is dropped, so the register keeps the value another client
            /// left there.
            /// </summary>
            public bool HeldByOther;

            /// <summary>
            /// The base service is given a dataset that has a "Lock" parameter and the id "Lock".
            /// </summary>
            public RegisterLockingService()
                : base(new LockOnlineDataset(), new FakeInternalCommunication(), new EventAggregator(), new DtmLogger(), "Lock")
            {
            }

            protected override Task<ushort> ReadLockRegisterAsync(IDeviceConnection<ModbusTransactionRequest, ModbusTransactionResponse> deviceConnection, CancellationToken cancellationToken)
            {
                // Returns at once and never touches the connection, so the fake connection can
                // answer null.
                return Task.FromResult(Register);
            }

            protected override Task WriteLockRegisterAsync(IDeviceConnection<ModbusTransactionRequest, ModbusTransactionResponse> deviceConnection, ushort newLockValue, CancellationToken cancellationToken)
            {
                // A lock held elsewhere must look unchanged after our write, which is what makes
                // the lock attempt fail.
                if (!HeldByOther)
                {
                    Register = newLockValue;
                }

                return Task.CompletedTask;
            }
        }

        [Fact]
        public void LockingServiceLocksTheDeviceAndReleasesItWhenTheHandleIsDisposed()
        {
            var service = new RegisterLockingService();
            var connection = new FakeModbusConnection(request => null);

            // The result is an optional handle: ContainsValue tells whether the lock was taken,
            // and Value releases it when disposed.
            var locked = service.LockDeviceAsync(connection, () => { }, CancellationToken.None).Result;
            // Captured before release; the service must have written a non-zero lock value.
            var lockedValue = service.Register;
            locked.Value.Dispose();
            // The release write can land after Dispose returns, so this polls (at most 5 s) until
            // the register reads 0.
            Wait.Until(() => service.Register == 0);
            service.HeldByOther = true;
            service.Register = 4711;
            // With 4711 standing in the register and writes dropped, the second attempt must come
            // back without a handle.
            var refused = service.LockDeviceAsync(connection, () => { }, CancellationToken.None).Result;

            Assert.True(locked.ContainsValue);
            Assert.NotEqual(0, lockedValue);
            // The refused attempt left the other holder's value untouched.
            Assert.Equal(4711, service.Register);
            Assert.False(refused.ContainsValue);
        }

        [Fact]
        public void CyclicUpdatesRunWhileAtLeastOneRegistrationIsOpen()
        {
            var updates = new FakeUpdateService();
            var controller = new CyclicUpdatesControllerAsync(updates);

            // Two open registrations; the controller must start the service once, not once per
            // registration.
            var first = controller.RegisterForUpdates();
            var second = controller.RegisterForUpdates();
            first.Dispose();
            // Starting may happen asynchronously, so the test polls before reading the counters.
            Wait.Until(() => updates.Starts == 1);
            // Read after the first Dispose: with the second registration still open, no stop may
            // have run yet.
            var stopsWhileOneIsOpen = updates.Stops;
            second.Dispose();
            // Only disposing the last registration stops the updates.
            Wait.Until(() => updates.Stops == 1);

            Assert.Equal(1, updates.Starts);
            Assert.Equal(0, stopsWhileOneIsOpen);
            Assert.Equal(1, updates.Stops);
        }

        [Fact]
        public void OnlineDataUpdatesStartAgainAfterAFailedConnectAndStopAfterTheRunningRefresh()
        {
            var communication = new FakeInternalCommunication { FailingConnects = 1 };
            var device = new FakeDeviceCommunication();
            var service = new CommonOnlineDataUpdateService<ModbusTransactionRequest, ModbusTransactionResponse>(
                communication, 10, device, new[] { "Speed" }, new EventAggregator(), new DtmLogger());

            // FailingConnects = 1 makes this first connect fault; Wait wraps the TimeoutException
            // in an AggregateException, so ThrowsAny is used.
            Assert.ThrowsAny<Exception>(() => service.StartAsync().Wait());
            // The failed start must not leave the service stuck; the next start connects and
            // finishes within 5 s.
            Assert.True(service.StartAsync().Wait(5000));
            // From now on each refresh blocks until Answer is completed, like a device that has
            // not answered yet.
            device.Answer = new TaskCompletionSource<bool>();
            var refreshes = device.Refreshes;
            // Waits until the refresh loop has entered a refresh, which then blocks on Answer.
            Wait.Until(() => device.Refreshes > refreshes);
            var stop = service.StopAsync();
            // Stop must wait for the running refresh, so it must not finish while Answer is still
            // pending.
            Assert.False(stop.Wait(200));
            device.Answer.SetResult(true);
            // Once the device answers, the refresh ends and stop completes.
            Assert.True(stop.Wait(5000));
        }

        [Fact]
        public void OfflineUiApplyStoresTheWorkingCopyAndAnnouncesTheChange()
        {
            var offline = new SpeedOfflineDataset();
            var dataset = new DtmDataset();
            var aggregator = new EventAggregator();
            ParameterChangedEventArgs announced = null;
            aggregator.ParameterChanged += (sender, e) => announced = e;
            var workingCopy = offline.CreateWorkingCopy();
            workingCopy.ParameterAccess.SetParameterValue("Speed", 42);
            // The handler gets the edited working copy and the offline dataset it must write into.
            var handler = new CommonOfflineUiMessageHandler(workingCopy, aggregator, null, new ResourceProvider(), offline, dataset);

            // Apply must copy the working copy's Speed (42) into the offline dataset and raise
            // ParameterChanged.
            var response = handler.ProcessMessageAsync(new ApplyChangesRequest(Guid.NewGuid()), CancellationToken.None).Result;

            Assert.IsType<ApplyChangesResponse>(response);
            Assert.Equal(42, offline.ParameterAccess.GetParameterValue<int>("Speed"));
            // The change is announced as coming from the working copy.
            Assert.Equal(DataSource.WorkingCopy, announced.DataSource);
        }

        [Fact]
        public void OnlineUiInitRefreshesTheRequiredParametersOverItsConnection()
        {
            var aggregator = new EventAggregator();
            ParameterChangedEventArgs announced = null;
            aggregator.ParameterChanged += (sender, e) => announced = e;
            var deviceCommunication = new FakeDeviceCommunication();
            var updates = new FakeUpdateService();
            // The online handler is built on fakes: the lock register service, the counting update
            // service behind the cyclic controller, and a communication state that always reports
            // Running.
            var handler = new CommonOnlineUiMessageHandler<ModbusTransactionRequest, ModbusTransactionResponse>(
                Guid.NewGuid(), new FunctionController(), aggregator, null, new SpeedOfflineDataset().CreateWorkingCopy(), new DtmLogger(), new ResourceProvider(),
                new FakeInternalCommunication(), deviceCommunication, () => CommunicationState.Running, null, new RegisterLockingService(),
                new CyclicUpdatesControllerAsync(updates));

            // Init asks for "Speed"; the handler refreshes it from the device before it answers.
            var response = (InitOnlineUiResponse)handler.ProcessMessageAsync(new InitOnlineUiRequest(Guid.NewGuid(), new[] { "Speed" }), CancellationToken.None).Result;

            // The refresh receives a connection handle the handler opened, not the raw internal
            // communication.
            Assert.IsAssignableFrom<IConnectionHandle<ModbusTransactionRequest, ModbusTransactionResponse>>(deviceCommunication.RefreshedOver);
            Assert.Equal(new[] { "Speed" }, announced.ChangedParameters);
            Assert.Equal(DataSource.Online, announced.DataSource);
            Assert.Equal(CommunicationState.Running, response.CommunicationState);
            // The lock register stays 0 in this setup, so the device is reported unlocked.
            Assert.Equal(DeviceLockState.Unlocked, response.DeviceLockState);
            // Init also registers for cyclic updates, which starts the update service once and may
            // do so asynchronously.
            Wait.Until(() => updates.Starts == 1);
            Assert.Equal(1, updates.Starts);
        }

        [Fact]
        public void CsvRowsSurviveAWriteAndReadBack()
        {
            var path = Path.GetTempFileName();
            try
            {
                using (var writer = new CsvFileWriter(path, ";"))
                {
                    // "1;5" holds the separator, so the writer must quote it for it to come back
                    // as one field.
                    writer.WriteRow(new List<string> { "Speed", "1;5", "rpm" });
                    // Embedded quotes and an empty last field must also survive the round trip.
                    writer.WriteRow(new List<string> { "Tag", "Pump \"A\"", "" });
                }

                using (var reader = new CsvFileReader(path, ";"))
                {
                    Assert.Equal(new[] { "Speed", "1;5", "rpm" }, reader.ReadRow());
                    Assert.Equal(new[] { "Tag", "Pump \"A\"", "" }, reader.ReadRow());
                    // After the last row, ReadRow returns null rather than throwing.
                    Assert.Null(reader.ReadRow());
                }
            }
            finally
            {
                // Runs even when an assertion fails, so the temp file is always removed.
                File.Delete(path);
            }
        }
    }
}
