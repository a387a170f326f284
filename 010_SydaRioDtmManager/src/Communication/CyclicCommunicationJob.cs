/*
 * Repeats one set of parameter read requests as a CommunicationJob until stopped. A one-shot Timer
 * starts the first run at once, and each run's completion callback rearms it for Interval
 * milliseconds, so runs never overlap and the gap counts from the end of one run to the next.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;

namespace SydaRio.DtmManager.Communication
{
    public class CyclicCommunicationJob
    {

        private readonly List<ParameterReadRequest> _parameterReadRequests;
        private readonly IWorkingCopy _workingCopy;
        private readonly FdtIntegration.DeviceModelBase _deviceModel;
        private Timer _timer;
        private readonly ResourceToken _auditTrailDescription;

        public CyclicCommunicationJob(Guid id, FdtIntegration.DeviceModelBase deviceModel, IWorkingCopy workingCopy)
            : this(id, deviceModel, workingCopy, new ResourceToken(string.Empty))
        {
            
        }

        public CyclicCommunicationJob(Guid id, FdtIntegration.DeviceModelBase deviceModel, IWorkingCopy workingCopy, ResourceToken description)
        {
            Id = id;
            _workingCopy = workingCopy;
            _deviceModel = deviceModel;
            _parameterReadRequests = new List<ParameterReadRequest>();
            // Default gap of 5000 ms between runs.
            Interval = 5000;
            _auditTrailDescription = description;
        }

        public Guid Id { get; private set; }

        public int Interval { get; set; }

        public void AddReadRequest(ParameterReadRequest parameterReadRequest)
        {
            _parameterReadRequests.Add(parameterReadRequest);
        }

        public void Start()
        {
            _timer = new Timer(HandleTimerTick);
            // Due time 0 fires at once; period -1 disables periodic firing, so only
            // ExecuteCallback schedules later runs.
            _timer.Change(0, -1);
        }

        public void Stop()
        {
            _timer.Dispose();
            _timer = null;
        }

        private void HandleTimerTick(object state)
        {
            // A new job is built per tick, so requests added later are read from the next run on.
            var communicationJob = new CommunicationJob(_deviceModel, _workingCopy, Cynorix.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationExecutionType.Synchronous, _auditTrailDescription);
            foreach (var request in _parameterReadRequests)
            {
                communicationJob.AddReadRequest(request);
            }

            communicationJob.BeginExecute(ExecuteCallback, null, communicationJob);
        }

        private void ExecuteCallback(IAsyncResult asyncResult)
        {
            // Errors are swallowed so one failed run does not end the cycle.
            try
            {
                var communicationJob = asyncResult.AsyncState as CommunicationJob;
                if (communicationJob != null) communicationJob.EndExecute(asyncResult);
            }
            catch
            {
            }

            // Copied once because Stop may null the field meanwhile; a timer already disposed by
            // Stop throws ObjectDisposedException, which ends the cycle.
            var timer = _timer;
            if (timer != null)
            {
                try { timer.Change(Interval, -1); }
                catch (ObjectDisposedException) { }
            }
        }
    }
}
