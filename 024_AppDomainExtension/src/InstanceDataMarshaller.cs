/*
 * Wraps a real IInstanceData for use through IInstanceDataRemoteable. ModifiedInDtm wraps the real
 * value with ParameterCarrierFactory.Create. The two events, ModifiedInDtmChanged and
 * DataValueChanged, each keep one private remoteable delegate plus at most one subscription of a
 * Raise method on the real object. When the real object fires, the Raise method wraps each plain
 * argument in a carrier and invokes the remoteable delegate, which is what InstanceDataProxy
 * attaches to.
 */
using System;
using AppDomainExtension.Carriers;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Marshaller;
using Fdt;
using Cynorix.Dtm.DataAccess;

namespace AppDomainExtension
{
    /// <summary>
    /// See 4.3.4.3
    /// </summary>
    internal class InstanceDataMarshaller : DataMarshaller, IInstanceDataRemoteable
    {
        internal InstanceDataMarshaller(IInstanceData realObject)
            : base(realObject)
        {
        }

        #region IInstanceData

        public ParameterCarrier<ModificationInDtm> ModifiedInDtm
        {
            get
            {
                return ParameterCarrierFactory.Create(((IInstanceData) RealObject).ModifiedInDtm);
            }
        }

        public event ModifiedInDtmChangedEventHandlerRemoteable ModifiedInDtmChanged
        {
            add
            {
                // Attaches to the real object only for the first remote handler; for example,
                // adding handlers A then B gives one real subscription and a delegate holding A
                // and B.
                if (_modifiedInDtmChangedEventHandlerRemoteable == null)
                {
                    ((IInstanceData) RealObject).ModifiedInDtmChanged
                        += RaiseModifiedInDtmChanged;
                }
                _modifiedInDtmChangedEventHandlerRemoteable += value;
            }
            remove
            {
                _modifiedInDtmChangedEventHandlerRemoteable -= value;

                // Removing A leaves B, so nothing changes on the real object; removing B empties
                // the delegate and detaches RaiseModifiedInDtmChanged.
                if (_modifiedInDtmChangedEventHandlerRemoteable == null)
                {
                    ((IInstanceData) RealObject).ModifiedInDtmChanged
                        -= RaiseModifiedInDtmChanged;
                }
            }
        }

        public event DataInfoChangedEventHandlerRemoteable DataValueChanged
        {
            add
            {
                // Follows the same first-subscriber rule as ModifiedInDtmChanged but uses its own
                // delegate field, so each event attaches and detaches independently.
                if (_dataInfoChangedEventHandlerRemoteable == null)
                {
                    ((IInstanceData) RealObject).DataValueChanged
                        += RaiseDataValueChanged;
                }
                _dataInfoChangedEventHandlerRemoteable += value;
            }
            remove
            {
                _dataInfoChangedEventHandlerRemoteable -= value;

                if (_dataInfoChangedEventHandlerRemoteable == null)
                {
                    ((IInstanceData) RealObject).DataValueChanged
                        -= RaiseDataValueChanged;
                }
            }
        }

        #endregion

        #region Eventmechanism

        private void RaiseModifiedInDtmChanged(Guid dtmSystemTag,
                                               bool modifiedInDtm)
        {
            if (_modifiedInDtmChangedEventHandlerRemoteable != null)
            {
                _modifiedInDtmChangedEventHandlerRemoteable(ParameterCarrierFactory.Create(dtmSystemTag),
                                                            ParameterCarrierFactory.Create(modifiedInDtm));
            }
        }

        /// <summary>
        /// Both the tag and the list of changed IdReference entries are wrapped as carriers before
        /// the remoteable handlers run.
        /// </summary>
        private void RaiseDataValueChanged(Guid dtmSystemTag,
                                          FdtList<IdReference> changedAccessbileData)
        {
            if (_dataInfoChangedEventHandlerRemoteable != null)
            {
                _dataInfoChangedEventHandlerRemoteable(ParameterCarrierFactory.Create(dtmSystemTag),
                                                       ParameterCarrierFactory.Create(changedAccessbileData));
            }
        }

        #endregion

        private ModifiedInDtmChangedEventHandlerRemoteable _modifiedInDtmChangedEventHandlerRemoteable;
        private DataInfoChangedEventHandlerRemoteable _dataInfoChangedEventHandlerRemoteable;
    }
}
