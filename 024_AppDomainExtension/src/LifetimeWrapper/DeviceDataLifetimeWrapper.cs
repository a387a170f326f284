/*
 * Adds device modification tracking to DataLifetimeWrapper. Proxy is typed as DataProxy in the
 * base, so each device member casts it to IDeviceData. ModifiedInDeviceChanged is relayed the same
 * way as the base event, with one proxy hook while subscribers exist.
 */
using System;
using Cynorix.Dtm.DataAccess;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class DeviceDataLifetimeWrapper : DataLifetimeWrapper, IDeviceData
    {
        public event ModifiedInDeviceChangedEventHandler ModifiedInDeviceChanged
        {
            add
            {
                // The first subscriber hooks the proxy; the cast relies on the proxy passed to the
                // constructor implementing IDeviceData.
                if (_modifiedInDeviceChangedEventHandler == null)
                {
                    ((IDeviceData)Proxy).ModifiedInDeviceChanged += RaiseModifiedInDeviceChanged;
                }
                _modifiedInDeviceChangedEventHandler += value;
            }
            remove
            {
                _modifiedInDeviceChangedEventHandler -= value;
                if (_modifiedInDeviceChangedEventHandler == null)
                {
                    ((IDeviceData)Proxy).ModifiedInDeviceChanged -= RaiseModifiedInDeviceChanged;
                }
            }
        }

        private ModifiedInDeviceChangedEventHandler _modifiedInDeviceChangedEventHandler;

        /// <summary>
        /// Accepting only a DeviceDataProxy is what the IDeviceData casts in this class rely on.
        /// </summary>
        internal DeviceDataLifetimeWrapper(DeviceDataProxy proxy)
            : base(proxy)
        {

        }
        /// <summary>
        /// Read through to the proxy on every access; no value is cached here.
        /// </summary>
        public ModificationInDevice ModifiedInDevice
        {
            get { return ((IDeviceData)Proxy).ModifiedInDevice; }
        }

        private void RaiseModifiedInDeviceChanged(Guid dtmSystemTag, bool modifiedOnline)
        {
            if (_modifiedInDeviceChangedEventHandler != null)
            {
                _modifiedInDeviceChangedEventHandler(dtmSystemTag, modifiedOnline);
            }
        }
    }
}
