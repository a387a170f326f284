/*
 * Exposes an IOnlineOperation across the remoting boundary by forwarding each call to the wrapped
 * RealObject and wrapping plain values in ParameterCarrier instances. The asynchronous members
 * hand their carriers and callback holders to the InvokeBegin, InvokeCancel and InvokeEnd helpers
 * of MarshallerBase. The device status event is relayed lazily: RealObject is hooked only while at
 * least one remote handler is attached, and each notification is rewrapped into carriers before
 * remote handlers see it. Callers pair each Begin call with its End, passing back the
 * CalleAsyncResultCarrier that Begin returned.
 */
using System;
using Fdt;
using Cynorix.Dtm;
using AppDomainExtension.Marshaller;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Carriers.FdtProgress;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.AsyncCallback;


namespace AppDomainExtension
{
    /// <summary>
    /// LinkDemand with the Infrastructure flag requires the immediate caller linking to this class
    /// to hold infrastructure permission; the check happens at link time, not on every call.
    /// </summary>
    [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.Infrastructure)]
    internal class OnlineOperationMarshaller : MarshallerBase<IOnlineOperation>, IOnlineOperationRemoteable
    {
        #region Events

        /// <summary>
        /// Multicast delegate of remote subscribers; null means nobody is attached and RealObject
        /// is not hooked.
        /// </summary>
        private DeviceStatusChangedEventHandlerRemoteable _deviceStatusChangedEventHandlerRemoteable;

        /// <summary>
        /// Event which will be raised after the device below the Sensor/Actuator DTM changed its status
        /// </summary>
        public event DeviceStatusChangedEventHandlerRemoteable DeviceStatusChanged
        {
            add
            {
                // Hook RealObject only for the first subscriber, so two subscribers share one real
                // subscription and RaiseDeviceStatusChanged runs once per real notification, not
                // twice.
                if (_deviceStatusChangedEventHandlerRemoteable == null)
                {
                    RealObject.DeviceStatusChanged += RaiseDeviceStatusChanged;
                }
                _deviceStatusChangedEventHandlerRemoteable += value;
            }
            remove
            {
                _deviceStatusChangedEventHandlerRemoteable -= value;

                // Unhook only when the last subscriber leaves; with two subscribers, removing one
                // keeps the real subscription alive for the other.
                if (_deviceStatusChangedEventHandlerRemoteable == null)
                {
                    RealObject.DeviceStatusChanged -= RaiseDeviceStatusChanged;
                }
            }
        }

        #endregion

        /// <summary>
        /// Initializes a OnlineOperationMarshaller object.
        /// </summary>
        /// <param name="realObject">The real object.</param>
        internal OnlineOperationMarshaller(IOnlineOperation realObject)
            : base(realObject)
        {
        }

        #region IOnlineOperation Attribute-/Eigenschaften

        /// <summary>
        /// Gets the current available device operations
        /// </summary>
        /// <value>current available device operations</value>
        public ParameterCarrier<SupportedTransfer> SupportedTransfers
        {
            get
            {
                // The real value is read on every access and wrapped for the remote side; nothing
                // is cached here.
                return ParameterCarrierFactory.Create(RealObject.SupportedTransfers);
            }
        }
        #endregion


        #region EventRaising
        /// <summary>
        /// Turns the real event's plain arguments into carriers so that remote handlers receive the
        /// types the remotable delegate declares.
        /// </summary>
        private void RaiseDeviceStatusChanged(Guid dtmSystemTag, DeviceStatus newDeviceStatus)
        {
            if (_deviceStatusChangedEventHandlerRemoteable != null)
            {
                _deviceStatusChangedEventHandlerRemoteable(ParameterCarrierFactory.Create(dtmSystemTag), ParameterCarrierFactory.Create(newDeviceStatus));
            }
        }
        #endregion

        #region IOnlineOperation Methods

        public CalleAsyncResultCarrier BeginReadDataFromDevice(CallerFdtProgressCallbackHolder progress, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
        {
            return InvokeBegin(RealObject.BeginReadDataFromDevice, progress, callback, asyncState);
        }

        public void CancelReadDataFromDevice(CalleAsyncResultCarrier asyncResult)
        {
            InvokeCancel(RealObject.CancelReadDataFromDevice, asyncResult);
        }

        /// <summary>
        /// The carrier must be the one returned by the matching BeginReadDataFromDevice;
        /// InvokeEndVoid is used because the real End method returns nothing.
        /// </summary>
        public void EndReadDataFromDevice(CalleAsyncResultCarrier asyncResult)
        {
            InvokeEndVoid(RealObject.EndReadDataFromDevice, asyncResult);
        }

        public CalleAsyncResultCarrier BeginWriteDataToDevice(CallerFdtProgressCallbackHolder progress, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
        {
            return InvokeBegin(RealObject.BeginWriteDataToDevice, progress, callback, asyncState);
        }

        public void CancelWriteDataToDevice(CalleAsyncResultCarrier asyncResult)
        {
            InvokeCancel(RealObject.CancelWriteDataToDevice, asyncResult);
        }

        public void EndWriteDataToDevice(CalleAsyncResultCarrier asyncResult)
        {
            InvokeEndVoid(RealObject.EndWriteDataToDevice, asyncResult);
        }

        public CalleAsyncResultCarrier BeginReadDeviceStatus(CallerFdtProgressCallbackHolder progress, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
        {
            return InvokeBegin(RealObject.BeginReadDeviceStatus, progress, callback, asyncState);
        }

        /// <summary>
        /// Unlike the read and write End calls, this one yields a value, so InvokeEnd wraps the
        /// DeviceStatus in a ParameterCarrier.
        /// </summary>
        public ParameterCarrier<DeviceStatus> EndReadDeviceStatus(CalleAsyncResultCarrier asyncResult)
        {
            return InvokeEnd(RealObject.EndReadDeviceStatus, asyncResult);
        }

        #endregion
    }
}
