/*
 * Gives serialized access to DTM proxies from the frame topology. Each of the three methods waits
 * on one shared semaphore of count one, fetches the proxy for the given system tag, runs the
 * callback and disposes the proxy. The semaphore is released in finally, even when fetching or the
 * callback throws. So at most one callback runs at a time across all methods.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Fdt.Frame;
using Telsarel.Dtm.Act20cGwt1.BusinessLogic.ChildCommunicationParts;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic 
{
    class DtmProxyProvider : IDtmProxyProvider
    {
        readonly ITopologyAsync _topology;
        /// <summary>
        /// The count is one and the semaphore is not re-entrant, so a callback that calls this
        /// provider again waits forever.
        /// </summary>
        readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);

        public DtmProxyProvider(ITopologyAsync topology)
        {
            _topology = topology;
        }

        public async Task CallDtmProxy(Guid dtmSystemTag, Action<IDtmProxy> functionCall)
        {
            await _semaphore.WaitAsync().ConfigureAwait(false);

            try
            {
                using (var dtm = await _topology.GetDtmAsync(dtmSystemTag).ConfigureAwait(false))
                {
                    functionCall(dtm);
                }
            }
            finally
            {
                _semaphore.Release();
            }
        }

        public async Task<TResult> CallDtmProxy<TResult>(Guid dtmSystemTag, Func<IDtmProxy, TResult> functionCall)
        {
            await _semaphore.WaitAsync().ConfigureAwait(false);

            try
            {
                using (var dtm = await _topology.GetDtmAsync(dtmSystemTag).ConfigureAwait(false))
                {
                    return functionCall(dtm);
                }
            }
            finally
            {
                _semaphore.Release();
            }
        }

        public async Task<TResult> CallDtmProxyWithAsyncFunctionCall<TResult>(Guid dtmSystemTag, Func<IDtmProxy, Task<TResult>> functionCallAsync)
        {
            await _semaphore.WaitAsync().ConfigureAwait(false);

            try
            {
                using (var dtm = await _topology.GetDtmAsync(dtmSystemTag).ConfigureAwait(false))
                {
                    // Awaited inside the using block, so the proxy is not disposed and the
                    // semaphore stays held until the returned task finishes.
                    return await functionCallAsync(dtm).ConfigureAwait(false);
                }
            }
            finally
            {
                _semaphore.Release();
            }
        }
    }
}
