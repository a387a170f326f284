/*
 * Adds instance modification tracking and value-change events to DataLifetimeWrapper. Members
 * specific to instances cast the base Proxy to IInstanceData. Two events, ModifiedInDtmChanged and
 * DataValueChanged, are relayed: each keeps its own delegate field and its own proxy hook, which
 * is attached on the first subscriber and detached after the last.
 */
using System;
using Fdt;
using Cynorix.Dtm.DataAccess;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class InstanceDataLifetimeWrapper : DataLifetimeWrapper, IInstanceData
    {
        public event ModifiedInDtmChangedEventHandler ModifiedInDtmChanged
        {
            add
            {
                // The first subscriber hooks the proxy; the cast relies on the proxy passed to the
                // constructor implementing IInstanceData.
                if (_modifiedInDtmChangedEventHandler == null)
                {
                    ((IInstanceData)Proxy).ModifiedInDtmChanged += RaiseModifiedInDtmChanged;
                }
                _modifiedInDtmChangedEventHandler += value;
            }
            remove
            {
                _modifiedInDtmChangedEventHandler -= value;
                if (_modifiedInDtmChangedEventHandler == null)
                {
                    ((IInstanceData)Proxy).ModifiedInDtmChanged -= RaiseModifiedInDtmChanged;
                }
            }
        }

        private ModifiedInDtmChangedEventHandler _modifiedInDtmChangedEventHandler;

        /// <summary>
        /// Uses the DataInfoChanged delegate type but relays the proxy's DataValueChanged event.
        /// Its subscribers are kept apart from those of the inherited DataInfoChanged.
        /// </summary>
        public event DataInfoChangedEventHandler DataValueChanged
        {
            add
            {
                if (_dataInfoChangedEventHandler == null)
                {
                    ((IInstanceData)Proxy).DataValueChanged += RaiseDataValueChanged;
                }
                _dataInfoChangedEventHandler += value;
            }
            remove
            {
                _dataInfoChangedEventHandler -= value;
                if (_dataInfoChangedEventHandler == null)
                {
                    ((IInstanceData)Proxy).DataValueChanged -= RaiseDataValueChanged;
                }
            }
        }

        /// <summary>
        /// This class's own field, separate from the private base field of the same name. It tracks
        /// DataValueChanged subscribers only.
        /// </summary>
        private DataInfoChangedEventHandler _dataInfoChangedEventHandler;

        internal InstanceDataLifetimeWrapper(InstanceDataProxy proxy)
            : base(proxy)
        {

        }
        /// <summary>
        /// Read through to the proxy on every access; nothing is cached.
        /// </summary>
        public ModificationInDtm ModifiedInDtm
        {
            get { return ((IInstanceData)Proxy).ModifiedInDtm; }
        }

        private void RaiseModifiedInDtmChanged(Guid dtmSystemTag, bool modifiedInDtm)
        {
            if (_modifiedInDtmChangedEventHandler != null)
            {
                _modifiedInDtmChangedEventHandler(dtmSystemTag, modifiedInDtm);
            }
        }

        private void RaiseDataValueChanged(Guid dtmSystemTag, FdtList<IdReference> changedAccessbileData)
        {
            if (_dataInfoChangedEventHandler != null)
            {
                _dataInfoChangedEventHandler(dtmSystemTag, changedAccessbileData);
            }
        }
    }
}
