/*
 * Exposes device-side modification state from an IDeviceDataRemoteable marshaller as IDeviceData.
 * The ModifiedInDevice getter unwraps the carrier that the marshaller returns. The
 * ModifiedInDeviceChanged event keeps one forwarding subscription on the marshaller and turns its
 * carrier-wrapped arguments back into plain values for local handlers.
 */
using System;
using AppDomainExtension.Carriers;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Proxy;
using Cynorix.Dtm;
using Cynorix.Dtm.DataAccess;

namespace AppDomainExtension
{
    /// <summary>
    /// See 4.3.4.3
    /// </summary>
    internal class DeviceDataProxy : DataProxy, IDeviceData
    {
        internal DeviceDataProxy(IDeviceDataRemoteable marshaller)
            : base(marshaller)
        {
        }

        #region IDeviceData

        public ModificationInDevice ModifiedInDevice
        {
            get
            {
                // The marshaller is cast to IDeviceDataRemoteable to reach the property, and
                // SafeGet turns the returned carrier into a ModificationInDevice.
                return SafeGet<ModificationInDevice>(((IDeviceDataRemoteable) Marshaller).ModifiedInDevice);
            }
        }

        public event ModifiedInDeviceChangedEventHandler ModifiedInDeviceChanged
        {
            add
            {
                // Only the first local subscriber attaches RaiseModifiedInDeviceChanged to the
                // marshaller, so two subscribers still give one remote subscription; later adds
                // only extend the local delegate.
                if (_modifiedInDeviceChangedEventHandler == null)
                {
                    ((IDeviceDataRemoteable) Marshaller).ModifiedInDeviceChanged
                        += RaiseModifiedInDeviceChanged;
                }
                _modifiedInDeviceChangedEventHandler += value;
            }
            remove
            {
		       _modifiedInDeviceChangedEventHandler -= value;

                // Once the last local handler is gone the forwarding subscription is detached, so
                // the marshaller no longer calls into this proxy.
                if (_modifiedInDeviceChangedEventHandler == null)
                {
                    ((IDeviceDataRemoteable) Marshaller).ModifiedInDeviceChanged
                        -= RaiseModifiedInDeviceChanged;
                }
                
            }
        }

        #endregion

        #region Eventmechanism
        /// <summary>
        /// Called by the marshaller with carrier-wrapped arguments; each is unwrapped with SafeGet
        /// before local handlers run.
        /// </summary>
        private void RaiseModifiedInDeviceChanged(ParameterCarrier<Guid> dtmSystemTag,
                                                  ParameterCarrier<bool> modifiedOnline)
        {
            if (_modifiedInDeviceChangedEventHandler != null)
            {
                _modifiedInDeviceChangedEventHandler(SafeGet<Guid>(dtmSystemTag),
                                                     SafeGet<bool>(modifiedOnline));
            }
        }
		#endregion

        private ModifiedInDeviceChangedEventHandler _modifiedInDeviceChangedEventHandler;
    }
}
