using System;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.Network;
using AppDomainExtension.Proxy;


namespace AppDomainExtension
{
    /// <summary>
    /// Caller-side half of network validation: the host sees plain IAsyncResult, ProgressCallback
    /// and bool values, and the marshaller sees only carriers.
    /// </summary>
    internal class NetworkInfoValidationProxy : ProxyBase<INetworkInfoValidationRemoteable>, INetworkInfoValidation
    {
        internal NetworkInfoValidationProxy(INetworkInfoValidationRemoteable marshaller)
            : base(marshaller)
        {
        }

        /// <summary>
        /// Begins the asynchronous validate network edit.
        /// </summary>
        /// <param name="networkInfo">Edited device information</param>
        /// <param name="progress">progress</param>
        /// <param name="callback">callback</param>
        /// <param name="asyncState">asyncState</param>
        /// <returns>AsyncResult</returns>
        public IAsyncResult BeginValidateNetworkInfo(NetworkDataInfo networkInfo, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Begin, Cancel and End should all go through this one proxy, so the IAsyncResult made
            // here matches what Cancel and End unwrap.
            return InvokeBegin(Marshaller.BeginValidateNetworkInfo, networkInfo, progress, callback, asyncState);
        }

        /// <summary>
        /// Cancels the asynchronous validate network edit.
        /// </summary>
        /// <param name="asyncResult">AsyncResult</param>
        public void CancelValidateNetworkInfo(IAsyncResult asyncResult)
        {
            InvokeCancel(Marshaller.CancelValidateNetworkInfo, asyncResult);
        }

        /// <summary>
        /// Ends the asynchronous validate network edit.
        /// </summary>
        /// <param name="asyncResult">AsyncResult</param>
        /// <returns>True if the edited network is valid; otherwise False.</returns>
        public bool EndValidateNetworkInfo(IAsyncResult asyncResult)
        {
            return InvokeEnd(Marshaller.EndValidateNetworkInfo, asyncResult);
        }
    }
}
