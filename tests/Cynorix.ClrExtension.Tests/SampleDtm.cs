using System;
using System.Threading;
using Cynorix.Communication;
using Cynorix.Dtm;
using Fdt;

namespace Cynorix.ClrExtension.Tests
{
    /// <summary>
    /// A DTM as a DTM assembly holds it: asynchronous operations report progress and complete from a
    /// thread of their own; Run raises OnlineStateChanged on the calling thread.
    /// </summary>
    public class SampleDtm : IDtm
    {
        public Version FdtVersion => new Version(2, 0);

        public Guid DtmSystemTag { get; } = Guid.NewGuid();

        public string DtmSystemGuiLabel => "Sample";

        public IDtmInformation DtmInformation { get; } = new SampleDtmInformation();

        public event OnlineStateChangedEventHandler OnlineStateChanged;

        public event CommunicationInProgressChangedEventHandler CommunicationInProgressChanged;

        public IAsyncResult BeginConfiguration(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            var result = new SampleAsyncResult(asyncState);
            new Thread(() =>
            {
                progress?.Invoke(new ProgressInfo { Message = "configuring", PercentComplete = 50 }, asyncState);
                result.Complete();
                callback?.Invoke(result);
            }) { Name = "Sample DTM worker" }.Start();
            return result;
        }

        public void EndConfiguration(IAsyncResult asyncResult)
        {
            asyncResult.AsyncWaitHandle.WaitOne();
        }

        public void Run()
        {
            OnlineStateChanged?.Invoke(DtmSystemTag, OnlineState.Connected, null);
        }

        public void DisableCommunication()
        {
            CommunicationInProgressChanged?.Invoke(DtmSystemTag, false);
        }

        public IAsyncResult BeginRelease(bool deleteInstance, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        public void EndRelease(IAsyncResult asyncResult)
        {
        }
    }

    public class SampleDtmInformation : IDtmInformation
    {
        public DtmInfo GetDtmInfo()
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>A class in the DTM assembly that is no DTM.</summary>
    public class NotADtm
    {
    }

    internal class SampleAsyncResult : IAsyncResult
    {
        private readonly ManualResetEvent _done = new ManualResetEvent(false);

        public SampleAsyncResult(object asyncState)
        {
            AsyncState = asyncState;
        }

        public object AsyncState { get; }

        public WaitHandle AsyncWaitHandle => _done;

        public bool CompletedSynchronously => false;

        public bool IsCompleted { get; private set; }

        public void Complete()
        {
            IsCompleted = true;
            _done.Set();
        }
    }
}
