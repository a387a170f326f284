using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm.Functions;
using Fdt;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;

namespace Telsarel.Dtm.Common.Tests
{
    /// <summary>A Modbus connection whose device answers through the given function.</summary>
    internal class FakeModbusConnection : IDeviceConnection<ModbusTransactionRequest, ModbusTransactionResponse>
    {
        /// <summary>
        /// Gives the answer for one request; it is called once per request, in order.
        /// </summary>
        private readonly Func<ModbusTransactionRequest, ModbusTransactionResponse> _device;

        public FakeModbusConnection(Func<ModbusTransactionRequest, ModbusTransactionResponse> device)
        {
            _device = device;
        }

        public List<ModbusTransactionRequest> Requests { get; } = new List<ModbusTransactionRequest>();

        public IBusMappings BusMappings => null;

        public bool NullCommunicationLogging { get; set; }

        /// <summary>
        /// Records the requests before answering, so Requests also lists those whose answer is
        /// null.
        /// </summary>
        public Task<IEnumerable<ModbusTransactionResponse>> CommunicationRequestAsync(IEnumerable<ModbusTransactionRequest> request, CancellationToken cancellationToken)
        {
            // Materialised once so the caller's sequence is enumerated a single time.
            var requests = request.ToList();
            Requests.AddRange(requests);
            // Answers are built eagerly with ToList, so the device function runs before the task
            // is returned.
            return Task.FromResult<IEnumerable<ModbusTransactionResponse>>(requests.Select(_device).ToList());
        }
    }

    /// <summary>The internal communication of a DTM that is connected to its device.</summary>
    internal class FakeInternalCommunication : FakeModbusConnection, IInternalCommunicationAsync<ModbusTransactionRequest, ModbusTransactionResponse>
    {
        /// <summary>This many connects fail before one succeeds.</summary>
        public int FailingConnects;

        /// <summary>
        /// Answers null to every request.
        /// </summary>
        public FakeInternalCommunication()
            : base(request => null)
        {
        }

        /// <summary>
        /// Reports Running whether or not a connect has succeeded.
        /// </summary>
        public CommunicationState CommunicationState => CommunicationState.Running;

        public Task<Guid> ConnectAsync(Func<Task> stopCommunicationCallback, Action<CommunicationState> communicationStateChanged, CancellationToken cancellationToken)
        {
            // Postfix decrement: with FailingConnects = 1 the first call sees 1 and fails (counter
            // now 0), the second sees 0 and succeeds (counter -1), and every later call succeeds.
            if (FailingConnects-- > 0)
            {
                // A faulted task rather than a throw, so the failure surfaces where the caller
                // awaits.
                return Task.FromException<Guid>(new TimeoutException("No answer from the device."));
            }

            // Each successful connect gets a fresh communication reference.
            return Task.FromResult(Guid.NewGuid());
        }

        public Task DisconnectAsync(Guid communicationReference)
        {
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// Counts start and stop calls, the only effect a test can observe.
    /// </summary>
    internal class FakeUpdateService : IOnlineDataUpdateServiceAsync
    {
        public int Starts;
        public int Stops;

        public Task StartAsync()
        {
            // Interlocked, because the controller may call from threads other than the test's.
            Interlocked.Increment(ref Starts);
            return Task.CompletedTask;
        }

        public Task StopAsync()
        {
            Interlocked.Increment(ref Stops);
            return Task.CompletedTask;
        }
    }

    internal class FakeDeviceCommunication : IDeviceCommunicationAsync
    {
        /// <summary>
        /// The connection passed to the most recent refresh.
        /// </summary>
        public IDeviceConnection RefreshedOver;
        public int Refreshes;

        /// <summary>While set, a refresh waits for it, as one that waits for the device's answer.</summary>
        public TaskCompletionSource<bool> Answer;

        public Task<IEnumerable<string>> WriteParametersToDeviceAsync(IDeviceConnection deviceConnection, IEnumerable<string> parameterIds)
        {
            // Reports every requested parameter as written.
            return Task.FromResult(parameterIds);
        }

        public async Task<IEnumerable<string>> RefreshOnlineDatasetFromDeviceAsync(IDeviceConnection deviceConnection, IEnumerable<string> parameterIds)
        {
            RefreshedOver = deviceConnection;
            // Counted before awaiting Answer, so a test can see that a refresh has begun while it
            // is still blocked.
            Interlocked.Increment(ref Refreshes);
            if (Answer != null)
            {
                // With Answer null, the refresh completes at once.
                await Answer.Task;
            }

            return parameterIds;
        }

        public Task<IEnumerable<string>> RefreshOnlineDatasetFromDeviceAsync(IDeviceConnection deviceConnection, string parameterId)
        {
            // Goes through the list overload, so it is counted and blocked the same way.
            return RefreshOnlineDatasetFromDeviceAsync(deviceConnection, new[] { parameterId });
        }
    }

    /// <summary>A DTM's dataset with one int parameter, "Speed".</summary>
    internal class SpeedOfflineDataset : OfflineParameterModel
    {
        public SpeedOfflineDataset()
        {
            AddIntParameter("Speed", new ResourceToken("Speed"), 5, new ResourceToken("rpm"), true);
            // Loads the default values so Speed is readable as soon as the dataset is built.
            ApplyDefaultValues();
        }
    }

    /// <summary>A DTM's online dataset with the device's lock register, "Lock".</summary>
    internal class LockOnlineDataset : OnlineParameterModel
    {
        public LockOnlineDataset()
        {
            AddUIntParameter("Lock", new ResourceToken("Lock"), 0, new ResourceToken(string.Empty), false, true, true, false, false);
            // The Lock parameter starts at its default, 0, which reads as unlocked.
            ApplyDefaultValues();
        }
    }

    internal static class Wait
    {
        /// <summary>Waits (at most 5 s) until the condition holds; the code under test runs on.</summary>
        public static void Until(Func<bool> condition)
        {
            // A 5 s deadline; on timeout the method returns silently and the assertion after it
            // reports the failure.
            var end = DateTime.UtcNow.AddSeconds(5);
            while (!condition() && DateTime.UtcNow < end)
            {
                // Polls every 10 ms, leaving the code under test free to run on other threads.
                Thread.Sleep(10);
            }
        }
    }
}
