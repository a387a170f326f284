using System;
using System.Collections.Generic;
using OEMFDTContainer.Runtime.Callbacks;
using SydaRio.FdtContainer.DbAdapter.Exceptions;
using KeyNotFoundException = SydaRio.FdtContainer.DbAdapter.Exceptions.KeyNotFoundException;
using IndexOutOfRangeException = SydaRio.FdtContainer.DbAdapter.Exceptions.IndexOutOfRangeException;

namespace SydaRio.FdtContainer.DbAdapter
{
    /// <summary>
    /// Records are sorted by DTM ID; the int indexer follows that order, not the order of addition.
    /// </summary>
    internal class DTMTable2 : IDTMTable2
    {
        private readonly SortedList<string, IDTMRecord2> _dtmRecords;

        public DTMTable2()
        {
            _dtmRecords = new SortedList<string, IDTMRecord2>();
        }

        /// <summary>
        /// Gets the item with the specified DTM ID.
        /// </summary>
        /// <param name="dtmId">The DTM's unique ID (GUID formatted).</param>
        /// <exception cref="KeyNotFoundException">
        /// The DTM record associated with the DTM ID could not be found.
        /// </exception>
        public IDTMRecord2 this[string dtmId]
        {
            get
            {
                try
                {
                    lock (((System.Collections.ICollection)_dtmRecords).SyncRoot)
                    {
                        return _dtmRecords[dtmId];
                    }
                }
                catch (Exception exception)
                {
                    // Any lookup failure, including a null ID, is reported as KeyNotFoundException
                    // with the cause kept inside.
                    throw new KeyNotFoundException("DTM ID", exception);
                }
            }
        }

        /// <summary>
        /// Gets the item at the specified index.
        /// </summary>
        /// <param name="index">Index of the record to return.</param>
        /// <exception cref="IndexOutOfRangeException">
        /// The DTM record associated with the index could not be found.
        /// </exception>
        public IDTMRecord2 this[int index]
        {
            get
            {
                try
                {
                    lock (((System.Collections.ICollection)_dtmRecords).SyncRoot)
                    {
                        // Values of a SortedList is indexed in key order; an index out of range
                        // surfaces as this module's IndexOutOfRangeException.
                        return _dtmRecords.Values[index];
                    }
                }
                catch (Exception exception)
                {
                    throw new IndexOutOfRangeException(
                        DbAdapterResource.IndexOutOfRangeExceptionIndexOfDtmRecordInDtmTable, exception);
                }
            }
        }

        /// <summary>
        /// Adds the DTM with the specified ID to the DTM Table. 
        /// </summary>
        /// <param name="dtmId">The DTM's unique ID (GUID formatted).</param>
        /// <returns>
        /// The added  <see cref="T:OEMFDTContainer.Runtime.Callbacks.IDTMRecord2"/> object.
        /// </returns>
        /// <exception cref="AddDTMRecordException">
        /// Thrown when the DTM is already added to the DTM Table.
        /// </exception>
        public IDTMRecord2 Add(string dtmId)
        {
            // Unlike DTMInstanceData.AddRecord, adding a DTM needs no lock on the table and raises
            // no change event.
            lock (((System.Collections.ICollection)_dtmRecords).SyncRoot)
            {
                if (_dtmRecords.ContainsKey(dtmId))
                {
                    throw new AddDTMRecordException(
                        DbAdapterResource.AddDtmRecordExceptionDtmRecordWithGivenIdAlreadyExists);
                }

                var newRecord = new DTMRecord2(dtmId);
                _dtmRecords.Add(dtmId, newRecord);

                return newRecord;
            }
        }

        /// <summary>
        /// Removes the DTM from the DTM Table.
        /// </summary>
        /// <param name="dtmId">The DTM's unique ID (GUID formatted).</param>
        /// <exception cref="RemoveDTMRecordException">
        /// Thrown when the DTM is not in the list of DTMs.
        /// </exception>
        /// <exception cref="RemoveLockedRecordException">
        /// Thrown when the requested record is locked.
        /// </exception>
        public void RemoveDTM(string dtmId)
        {
            lock (((System.Collections.ICollection)_dtmRecords).SyncRoot)
            {
                if (!_dtmRecords.ContainsKey(dtmId))
                {
                    throw new RemoveDTMRecordException(
                        DbAdapterResource.RemoveDtmRecordExceptionCouldNotRemoveANotExistingRecord);
                }

                IDTMRecord2 record = _dtmRecords[dtmId];
                // A locked record stays in the table; the caller must unlock it before removing
                // it.
                if (record != null && record.IsLocked)
                {
                    throw new RemoveLockedRecordException(
                        DbAdapterResource.RemoveLockedRecordExceptionLockedEntryCouldNotBeRemoved);
                }

                _dtmRecords.Remove(dtmId);
            }
        }

        /// <summary>
        /// Returns the number of DTMs.
        /// </summary>
        /// <returns>
        /// The number of DTM records.
        /// </returns>
        public int Count()
        {
            // Read without the lock, so the count can be stale while another thread changes the
            // table.
            return _dtmRecords.Count;
        }

        /// <summary>
        /// Determines whether the DTM table contains the specified DTM.
        /// </summary>
        /// <param name="dtmId">The DTM's unique ID (GUID formatted).</param>
        /// <returns>
        /// If <paramref name="dtmId" /> was found it returns <c>true</c>. Otherwise, <c>false</c>
        /// </returns>
        public bool DoesDtmIdExist(string dtmId)
        {
            return _dtmRecords.ContainsKey(dtmId);
        }
    }
}
