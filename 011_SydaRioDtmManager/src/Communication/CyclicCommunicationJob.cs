namespace SydaRio.DtmManager.Communication
{
    using System;
    using System.Collections.Generic;

    using Fdt;
    using Cynorix.Dtm.CommonComponent.Contract;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;

    using Timer = System.Threading.Timer;

    /// <summary>
    /// Cyclic communication job.
    /// </summary>
    public class CyclicCommunicationJob
    {
        private readonly List<ParameterReadRequest> _parameterReadRequests;

        private readonly IWorkingCopy _workingCopy;

        private readonly BusMappingModelBase _busMappingModel;

        private readonly CommunicationProviderBase _communicationProvider;

        private readonly IDtmComponent _dtmComponent;

        private Timer _timer;

        /// <summary>
        /// Initializes a new instance of the CyclicCommunicationJob class.
        /// </summary>
        /// <param name="id">Identifier of the cyclic communication job.</param>
        /// <param name="workingCopy">Working copy.</param>
        /// <param name="busMappingModel">Bus mapping model.</param>
        /// <param name="communicationProvider">Communication provider.</param>
        /// <param name="dtmComponent">Dtm component.</param>
        public CyclicCommunicationJob(Guid id,
                                       IWorkingCopy workingCopy,
                                       BusMappingModelBase busMappingModel,
                                       CommunicationProviderBase communicationProvider,
                                       IDtmComponent dtmComponent)
        {
            _workingCopy = workingCopy;
            _busMappingModel = busMappingModel;
            _communicationProvider = communicationProvider;
            _dtmComponent = dtmComponent;

            _parameterReadRequests = new List<ParameterReadRequest>();

            Id = id;
            Interval = 5000;
        }

        /// <summary>
        /// Gets the identifier of the cyclic communication job.
        /// </summary>
        public Guid Id { get; private set; }

        /// <summary>
        /// Gets or sets the communication cycle time.
        /// </summary>
        public int Interval { get; set; }

        /// <summary>
        /// Adds the parameter read request.
        /// </summary>
        /// <param name="parameterReadRequest">Parameter read request.</param>
        public void AddReadRequest(ParameterReadRequest parameterReadRequest)
        {
            _parameterReadRequests.Add(parameterReadRequest);
        }

        /// <summary>
        /// Starts the cyclic communication job.
        /// </summary>
        public void Start()
        {
            // The timer is created without a due time, so nothing fires until Change is called on
            // the next line.
            _timer = new Timer(this.HandleTimerTick);
            // Due time 0 fires the first read at once; period -1 keeps the timer one-shot, and
            // ExecuteCallback re-arms it only after each cycle ends, so reads never overlap.
            _timer.Change(0, -1);
        }

        /// <summary>
        /// Stops the cyclic communication job.
        /// </summary>
        public void Stop()
        {
            // Stop throws NullReferenceException if Start was never called or Stop is called
            // twice, because _timer is null then.
            _timer.Dispose();
            // Clearing the field tells a cycle still in flight not to re-arm the timer in
            // ExecuteCallback.
            _timer = null;
        }

        private void HandleTimerTick(object state)
        {
            // A new job per tick, so requests added while one job runs only apply from the next
            // cycle on.
            var communicationJob = new CommunicationJob(_busMappingModel, _communicationProvider, _workingCopy, _dtmComponent, DtmOperationExecutionType.Synchronous);
            // The request list is enumerated without a lock; an AddReadRequest call during a tick
            // makes this foreach throw InvalidOperationException.
            foreach (var readRequest in _parameterReadRequests)
            {
                communicationJob.AddReadRequest(readRequest);
            }

            communicationJob.BeginExecute(this.ExecuteCallback, null, communicationJob);
        }

        /// <summary>
        /// Runs once per cycle whether the read succeeded or failed, and schedules the next cycle.
        /// </summary>
        private void ExecuteCallback(IAsyncResult asyncResult)
        {
            try
            {
                var communicationJob = asyncResult.AsyncState as CommunicationJob;
                if (communicationJob != null)
                {
                    communicationJob.EndExecute(asyncResult);
                }
            }
            catch
            {
            }
            finally
            {
                // Failures are swallowed so a single bad read does not end the cycle; the next
                // tick still runs Interval ms later, counted from the end of this one (5000 ms by
                // default).
                var timer = _timer;
                if (timer != null)
                {
                    try
                    {
                        timer.Change(Interval, -1);
                    }
                    catch (ObjectDisposedException)
                    {
                    }
                }
                
            }
        }
    }
}
