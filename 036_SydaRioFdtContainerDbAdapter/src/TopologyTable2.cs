/*
 * Holds one project's topology records keyed by node id, in a SortedList so that access by
 * position follows sorted key order. Add creates a TopologyRecord2 for a new id and Remove deletes
 * one that is not locked; both indexers turn any lookup failure into the adapter's own
 * KeyNotFoundException or IndexOutOfRangeException. Add, Remove and both indexers lock on the
 * list's ICollection.SyncRoot.
 */
using System;
using System.Collections.Generic;
using SydaRio.FdtContainer.DbAdapter.Exceptions;
using OEMFDTContainer.Runtime.Callbacks;

namespace SydaRio.FdtContainer.DbAdapter
{
    /// <summary>
    /// Topology Table.
    /// </summary>
    internal class TopologyTable2 : ITopologyTable2
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="TopologyTable2"/> class.
        /// </summary>
        public TopologyTable2()
        {
            _topologyRecords = new SortedList<string, ITopologyRecord2>();
        }
        #endregion

        /// <summary>
        /// Gets the OEMFDTContainer.Runtime.Callbacks.ITopologyRecord2.
        /// </summary>
        public ITopologyRecord2 this[string nodeId]
        {
            get
            {
                try
                {
                    // A missing or null node id throws from SortedList and is rethrown as the
                    // adapter's KeyNotFoundException, with the original as the inner exception.
                    lock (((System.Collections.ICollection)_topologyRecords).SyncRoot)
                    {
                        return _topologyRecords[nodeId];
                    }
                }
                catch (Exception inner)
                {
                    throw new Exceptions.KeyNotFoundException("Node ID", inner);
                }
            }
        }

        /// <summary>
        /// Gets the OEMFDTContainer.Runtime.Callbacks.ITopologyRecord2.
        /// </summary>
        public ITopologyRecord2 this[int index]
        {
            get
            {
                try
                {
                    lock (((System.Collections.ICollection)_topologyRecords).SyncRoot)
                    {
                        // Index 0 is the record with the smallest node id under the list's
                        // comparer; an index below 0 or at or past Count ends in the catch, which
                        // drops the original exception.
                        return _topologyRecords.Values[index];
                    }
                }
                catch (Exception)
                {
                    throw new Exceptions.IndexOutOfRangeException(DbAdapterResource.IndexOutOfRangeExceptionTopologyRecordInTopologyTable);
                }
            }
        }

        /// <summary>
        /// Adds the specified node id.
        /// </summary>
        /// <param name="nodeId">The node id.</param>
        /// <returns>Topology Record.</returns>
        /// <exception cref="AddTopologyRecordException"></exception>
        public ITopologyRecord2 Add(string nodeId)
        {
            lock (((System.Collections.ICollection)_topologyRecords).SyncRoot)
            {
                // Duplicate ids are refused with AddTopologyRecordException, checked before
                // SortedList.Add could throw its own exception.
                if (_topologyRecords.ContainsKey(nodeId))
                {
                    throw new AddTopologyRecordException(DbAdapterResource.AddTopologyRecordExceptionTopologyRecordWithGivenIdAlreadyExists);
                }
                var rec = new TopologyRecord2(nodeId);
                _topologyRecords.Add(nodeId, rec);
                return rec;
            }
        }

        /// <summary>
        /// Removes the specified node id.
        /// </summary>
        /// <param name="nodeId">The node id.</param>
        /// <exception cref="RemoveTopologyRecordException"></exception>
        /// <exception cref="RemoveLockedRecordException"></exception>
        public void Remove(string nodeId)
        {
            lock (((System.Collections.ICollection)_topologyRecords).SyncRoot)
            {
                if (!_topologyRecords.ContainsKey(nodeId))
                {
                    throw new RemoveTopologyRecordException(DbAdapterResource.RemoveTopologyRecordExceptionCouldNotRemoveANotExistingRecord);
                }
                var rec = _topologyRecords[nodeId];
                // A record that is still locked stays in the table; the null check guards against
                // a null value stored under the key.
                if (null != rec && rec.IsLocked)
                {
                    throw new RemoveLockedRecordException(DbAdapterResource.RemoveLockedRecordExceptionLockedEntryCouldNotBeRemoved);
                }
                _topologyRecords.Remove(nodeId);
            }
        }

        /// <summary>
        /// Counts this instance.
        /// </summary>
        /// <returns>Count.</returns>
        public int Count()
        {
            return _topologyRecords.Count;
        }

        /// <summary>
        /// Does the node id exist.
        /// </summary>
        /// <param name="nodeId">The node id.</param>
        /// <returns>Whether the node id exists.</returns>
        public bool DoesNodeIdExist(string nodeId)
        {
            return _topologyRecords.ContainsKey(nodeId);
        }

        #region Fields
        private readonly SortedList<string, ITopologyRecord2> _topologyRecords;
        #endregion
    }
}
