/*
 * Presents an IInstanceDataRemoteable as a plain IInstanceData, as the counterpart of
 * InstanceDataMarshaller. The ModifiedInDtm getter unwraps the marshaller's carrier with SafeGet.
 * Each event, ModifiedInDtmChanged and DataValueChanged, keeps a local delegate field and attaches
 * its Raise method to the marshaller only while that field is non-null. The Raise methods unwrap
 * the carrier arguments and call the local handlers, so subscribers never see carrier types.
 */
using System;
using AppDomainExtension.Carriers;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Proxy;
using Fdt;
using Cynorix.Dtm.DataAccess;

namespace AppDomainExtension
{
    /// <summary>
    /// See 4.3.4.2
    /// </summary>
    internal class InstanceDataProxy : DataProxy, IInstanceData
    {
        internal InstanceDataProxy(IInstanceDataRemoteable marshaller)
            : base(marshaller)
        {
        }

        #region IInstanceData

        public ModificationInDtm ModifiedInDtm
        {
            get
            {
                return SafeGet<ModificationInDtm>(((IInstanceDataRemoteable) Marshaller).ModifiedInDtm);
            }
        }

        public event ModifiedInDtmChangedEventHandler ModifiedInDtmChanged
        {
            add
            {
                // A local handler added while the field is null triggers the single remote
                // subscription; later handlers only join the local delegate.
                if (_modifiedInDtmChangedEventHandler == null)
                {
                    ((IInstanceDataRemoteable) Marshaller).ModifiedInDtmChanged
                        += RaiseModifiedInDtmChanged;
                }
                _modifiedInDtmChangedEventHandler += value;
            }
            remove
            {
                _modifiedInDtmChangedEventHandler -= value;

                // After the last removal the field is null and the remote subscription is dropped,
                // so a later add will attach again.
                if (_modifiedInDtmChangedEventHandler == null)
                {
                    ((IInstanceDataRemoteable) Marshaller).ModifiedInDtmChanged
                        -= RaiseModifiedInDtmChanged;
                }
            }
        }
        
       public event DataInfoChangedEventHandler DataValueChanged
       {
            add
            {
                // Tracked separately from ModifiedInDtmChanged, so subscribing to one event leaves
                // the other unsubscribed on the marshaller.
                if (_dataInfoChangedEventHandler== null)
                {
                    ((IInstanceDataRemoteable) Marshaller).DataValueChanged
                        += RaiseDataValueChanged;
                }
                _dataInfoChangedEventHandler+= value;
            }
            remove
            {
                _dataInfoChangedEventHandler-= value;

                if (_dataInfoChangedEventHandler == null)
                {
                    ((IInstanceDataRemoteable) Marshaller).DataValueChanged
                        -= RaiseDataValueChanged;
                }
            }
        }

        #endregion

        #region Eventmechanism

        private void RaiseModifiedInDtmChanged(ParameterCarrier<Guid> dtmSystemTag,
                                               ParameterCarrier<bool> modifiedInDtm)
        {
            if (_modifiedInDtmChangedEventHandler != null)
            {
                _modifiedInDtmChangedEventHandler(SafeGet<Guid>(dtmSystemTag),
                                                  SafeGet<bool>(modifiedInDtm));
            }
        }

        /// <summary>
        /// Both arguments are unwrapped with SafeGet, giving the handlers a Guid and an FdtList of
        /// IdReference.
        /// </summary>
        private void RaiseDataValueChanged(ParameterCarrier<Guid> dtmSystemTag,
                                          ParameterCarrier<FdtList<IdReference>> changedAccessbileData)
        {
            if (_dataInfoChangedEventHandler != null)
            {
                _dataInfoChangedEventHandler(SafeGet<Guid>(dtmSystemTag),
                                             SafeGet<FdtList<IdReference>>(changedAccessbileData));
            }
        }

		#endregion
        
        private ModifiedInDtmChangedEventHandler _modifiedInDtmChangedEventHandler;
        private DataInfoChangedEventHandler _dataInfoChangedEventHandler;
    }
}
