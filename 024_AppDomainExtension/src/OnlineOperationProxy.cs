/*
 * Presents a remotable online-operation object as a plain IOnlineOperation. Property reads unwrap
 * carriers with SafeGet, and method calls go through the ProxyBase Invoke helpers against
 * Marshaller. The device status event is bridged back: Marshaller's event is hooked only while
 * local handlers exist, and each incoming notification is unwrapped before local handlers run.
 */
using System;
using Fdt;
using Cynorix.Dtm;
using AppDomainExtension.Proxy;
using AppDomainExtension.Carriers.Parameter;


namespace AppDomainExtension
{
    internal class OnlineOperationProxy : ProxyBase<IOnlineOperationRemoteable>, IOnlineOperation
    {
        #region Events

        /// <summary>
        /// Local subscribers; null means Marshaller's event is not hooked.
        /// </summary>
        private DeviceStatusChangedEventHandler _deviceStatusChangedEventHandler;

        /// <summary>
        /// Event which will be raised after the device below the Sensor/Actuator DTM changed its status
        /// </summary>
        public event DeviceStatusChangedEventHandler DeviceStatusChanged
        {
            add
            {
                // The first local subscriber hooks Marshaller once; later subscribers join only
                // this delegate, so each remote notification calls RaiseDeviceStatusChanged once.
                if (_deviceStatusChangedEventHandler == null)
                {
                    Marshaller.DeviceStatusChanged += RaiseDeviceStatusChanged;
                }
                _deviceStatusChangedEventHandler += value;
            }
            remove
            {
                _deviceStatusChangedEventHandler -= value;

                // When the last subscriber leaves, Marshaller is unhooked so remote notifications
                // stop crossing the boundary.
                if (_deviceStatusChangedEventHandler == null)
                {
                    Marshaller.DeviceStatusChanged -= RaiseDeviceStatusChanged;
                }
            }
        }

        #endregion

        internal OnlineOperationProxy(IOnlineOperationRemoteable marshaller)
            : base(marshaller)
        {
        }

        #region IOnlineOperation Attribute-/Eigenschaften

        /// <summary>
        /// Gets the current available device operations
        /// </summary>
        /// <value>current available device operations</value>
        public SupportedTransfer SupportedTransfers
        {
            get
            {
                // Each read calls across to Marshaller and unwraps the returned carrier; the value
                // is not cached.
                return SafeGet<SupportedTransfer>(Marshaller.SupportedTransfers);
            }
        }
        #endregion

        #region IOnlineOperation Methods

        /// <summary>
        /// InvokeBegin converts the plain progress, callback and state into the forms
        /// Marshaller.BeginReadDataFromDevice takes.
        /// </summary>
        public IAsyncResult BeginReadDataFromDevice(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return InvokeBegin(Marshaller.BeginReadDataFromDevice, progress, callback, asyncState);
        }

        public void CancelReadDataFromDevice(IAsyncResult asyncResult)
        {
            InvokeCancel(Marshaller.CancelReadDataFromDevice, asyncResult);
        }

        public void EndReadDataFromDevice(IAsyncResult asyncResult)
        {
            // Pass the IAsyncResult returned by BeginReadDataFromDevice; InvokeEndVoid is used
            // since nothing comes back.
            InvokeEndVoid(Marshaller.EndReadDataFromDevice, asyncResult);
        }

        public IAsyncResult BeginWriteDataToDevice(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return InvokeBegin(Marshaller.BeginWriteDataToDevice, progress, callback, asyncState);
        }

        public void CancelWriteDataToDevice(IAsyncResult asyncResult)
        {
            InvokeCancel(Marshaller.CancelWriteDataToDevice, asyncResult);
        }

        public void EndWriteDataToDevice(IAsyncResult asyncResult)
        {
            InvokeEndVoid(Marshaller.EndWriteDataToDevice, asyncResult);
        }

        public IAsyncResult BeginReadDeviceStatus(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return InvokeBegin(Marshaller.BeginReadDeviceStatus, progress, callback, asyncState);
        }

        public DeviceStatus EndReadDeviceStatus(IAsyncResult asyncResult)
        {
            // InvokeEnd unwraps the DeviceStatus carrier returned by Marshaller into a plain
            // value.
            return InvokeEnd(Marshaller.EndReadDeviceStatus, asyncResult);
        }
        #endregion

        #region EventRaising
        /// <summary>
        /// Both carriers are unwrapped with SafeGet because local handlers expect a plain Guid and
        /// DeviceStatus.
        /// </summary>
        private void RaiseDeviceStatusChanged(ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<DeviceStatus> newDeviceStatus)
        {
            if (_deviceStatusChangedEventHandler != null)
            {
                _deviceStatusChangedEventHandler(SafeGet(dtmSystemTag), SafeGet(newDeviceStatus));
            }
        }
        #endregion
    }
}
