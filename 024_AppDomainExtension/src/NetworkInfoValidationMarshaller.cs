using System;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.Network;
using AppDomainExtension.Marshaller;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Carriers.FdtProgress;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.AsyncCallback;


namespace AppDomainExtension
{
    /// <summary>
    /// LinkDemand for Infrastructure means only callers that hold that permission can link against
    /// this type.
    /// </summary>
    [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.Infrastructure)]
    internal class NetworkInfoValidationMarshaller : MarshallerBase<INetworkInfoValidation>, INetworkInfoValidationRemoteable
    {
        /// <summary>
        /// Initializes a NetworkInfoValidationMarshaller object.
        /// </summary>
        /// <param name="realObject">The real object.</param>
        internal NetworkInfoValidationMarshaller(INetworkInfoValidation realObject)
            : base(realObject)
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
        public CalleAsyncResultCarrier BeginValidateNetworkInfo(ParameterCarrier<NetworkDataInfo> networkInfo, CallerFdtProgressCallbackHolder progress, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
        {
            // The progress and callback holders come from the caller's side; the returned
            // CalleAsyncResultCarrier is the handle that Cancel and End later expect back.
            return InvokeBegin(RealObject.BeginValidateNetworkInfo, networkInfo, progress, callback, asyncState);
        }

        /// <summary>
        /// Cancels the asynchronous validate network edit.
        /// </summary>
        /// <param name="asyncResult">AsyncResult</param>
        public void CancelValidateNetworkInfo(CalleAsyncResultCarrier asyncResult)
        {
            // Cancel and End must get the same carrier that Begin returned, so the real object can
            // match it to its own IAsyncResult.
            InvokeCancel(RealObject.CancelValidateNetworkInfo, asyncResult);
        }

        /// <summary>
        /// Ends the asynchronous validate network edit.
        /// </summary>
        /// <param name="asyncResult">AsyncResult</param>
        /// <returns>True if the edited network is valid; otherwise False.</returns>
        public ParameterCarrier<bool> EndValidateNetworkInfo(CalleAsyncResultCarrier asyncResult)
        {
            return InvokeEnd(RealObject.EndValidateNetworkInfo, asyncResult);
        }
    }
}
