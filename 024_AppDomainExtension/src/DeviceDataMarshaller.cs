/*
 * Extends DataMarshaller for real objects that implement IDeviceData, adding the ModifiedInDevice
 * value and the ModifiedInDeviceChanged event. The event uses the same relay as DataInfoChanged.
 * It is hooked on the real object for the first remote subscriber and unhooked after the last one.
 * Each notification's arguments are wrapped in carriers.
 */
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Marshaller;
using Cynorix.Dtm.DataAccess;

namespace AppDomainExtension
{
    internal class DeviceDataMarshaller : DataMarshaller, IDeviceDataRemoteable, IDataRemoteable
    {
        /// <summary>
        /// A null value here means no remote subscriber, and only then does the real event get
        /// hooked or unhooked.
        /// </summary>
        private ModifiedInDeviceChangedEventHandlerRemoteable _modifiedInDeviceChangedEventHandlerRemoteable;
        public event ModifiedInDeviceChangedEventHandlerRemoteable ModifiedInDeviceChanged
        {
            add
            {
                if (_modifiedInDeviceChangedEventHandlerRemoteable == null)
                {
                    ((IDeviceData)RealObject).ModifiedInDeviceChanged += RaiseModifiedInDeviceChanged;
                }
                _modifiedInDeviceChangedEventHandlerRemoteable += value;
            }
            remove
            {
                _modifiedInDeviceChangedEventHandlerRemoteable -= value;
                if (_modifiedInDeviceChangedEventHandlerRemoteable == null)
                {
                    ((IDeviceData)RealObject).ModifiedInDeviceChanged -= RaiseModifiedInDeviceChanged;
                }
            }
        }
        /// <summary>
        /// Requiring an IDeviceData here is what makes the casts of RealObject to IDeviceData in
        /// this class hold, since the base class stores the object as IData.
        /// </summary>
        internal DeviceDataMarshaller(IDeviceData realObject)
            : base(realObject)
        {
        }
        public ParameterCarrier<ModificationInDevice> ModifiedInDevice
        {
            get
            {
                // Reads the current value from the real object on every access and wraps it;
                // nothing is cached.
                return ParameterCarrierFactory.Create(((IDeviceData)RealObject).ModifiedInDevice);
            }
        }
        private void RaiseModifiedInDeviceChanged(System.Guid dtmSystemTag, bool modifiedOnline)
        {
            if (_modifiedInDeviceChangedEventHandlerRemoteable != null)
            {
                // Both the system tag and the modifiedOnline flag are wrapped before they reach
                // the remote handlers.
                _modifiedInDeviceChangedEventHandlerRemoteable(ParameterCarrierFactory.Create(dtmSystemTag), ParameterCarrierFactory.Create(modifiedOnline));
            }
        }
    }
}
