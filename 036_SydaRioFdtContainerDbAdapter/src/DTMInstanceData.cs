using System;
using System.Collections.Generic;
using OEMFDTContainer.Runtime.Callbacks;
using SydaRio.FdtContainer.DbAdapter.Exceptions;

namespace SydaRio.FdtContainer.DbAdapter
{
    internal class DTMInstanceData : DBRecord2, IDTMInstanceData
    {
        /// <summary>
        /// Sorted by key, so the int indexer returns records in key order and an index shifts when
        /// records are added or removed.
        /// </summary>
        private readonly SortedList<string, IDTMInstanceDataRecord> _dtmInstanceDataRecords;

        // lock object for the Format ID
        private readonly object _formatIdLock;

        // the Format ID
        private Guid _formatId;

        /// <summary>
        /// Initializes a new instance of the <see cref="DTMInstanceData"/> class.
        /// </summary>
        public DTMInstanceData()
        {
            _dtmInstanceDataRecords = new SortedList<string, IDTMInstanceDataRecord>();
            _formatIdLock = new object();
        }

        /// <summary>
        /// Gets or sets the Format ID.
        /// </summary>
        /// <remarks>
        /// The Format ID identifies the binary format of the
        /// data stored in the instances data records. E.g. a specific version of the binary object.
        /// </remarks>
        /// <exception cref="DataRecordNotLockedException">
        /// Thrown when an attempt is made to write to a DTM record which it not locked for writing access.
        /// </exception>
        public Guid FormatId
        {
            get
            {
                return _formatId;
            }
            set
            {
                // Checked before the value changes, so a failed set leaves the Format ID
                // untouched.
                if (!IsLocked)
                {
                    throw new DataRecordNotLockedException(
                        DbAdapterResource.DataRecordNotLockedExceptionCouldNotSetDtmInstanceData);
                }
                lock (_formatIdLock)
                {
                    _formatId = value;
                }
                RaiseDataChangedEvent();
            }
        }

        /// <summary>
        /// Gets the instance data record associated with the key.
        /// </summary>
        /// <param name="key">The key (e.g. Component ID) of the requested record.</param>
        /// <returns>
        /// The record associated with the key.
        /// </returns>
        /// <exception cref="KeyNotFoundException">
        /// Thrown if <paramref name="key"/> was not found in the instance data.<br />
        /// Thrown if <paramref name="key"/> was <c>null</c>.
        /// </exception>
        public IDTMInstanceDataRecord this[string key]
        {
            get
            {
                try
                {
                    // Locks on SyncRoot, the same object the add and remove methods use, so reads
                    // never see a list in the middle of an update.
                    lock (((System.Collections.ICollection)_dtmInstanceDataRecords).SyncRoot)
                    {
                        return _dtmInstanceDataRecords[key];
                    }
                }
                catch (Exception exception)
                {
                    // A null or unknown key both become this KeyNotFoundException; the cause is
                    // kept as the inner exception.
                    throw new Exceptions.KeyNotFoundException("key", exception);
                }
            }
        }

        /// <summary>
        /// Gets the instance data record at the given index.
        /// </summary>
        /// <param name="index">The index of the requested record</param>
        /// <returns>
        /// The record at the given index.
        /// </returns>
        /// <exception cref="IndexOutOfRangeException">
        /// Thrown if the given index was out of range.
        /// </exception>
        public IDTMInstanceDataRecord this[int index]
        {
            get
            {
                try
                {
                    lock (((System.Collections.ICollection)_dtmInstanceDataRecords).SyncRoot)
                    {
                        return _dtmInstanceDataRecords.Values[index];
                    }
                }
                catch (Exception exception)
                {
                    throw new Exceptions.IndexOutOfRangeException(
                        DbAdapterResource.IndexOutOfRangeExceptionIndexOfDtmInstanceDataRecord, exception);
                }
            }
        }

        /// <summary>
        /// Adds a new instance data record with the given key.
        /// </summary>
        /// <param name="key">The key (e.g. Component ID, etc.) of the new record.</param>
        /// <returns>The new <see cref="IDTMInstanceDataRecord"/> object.</returns>
        /// <exception cref="AddDTMInstanceDataRecordException">
        /// Thrown when the record with the given key already exists.
        /// </exception>
        /// <exception cref="DataRecordNotLockedException">
        /// Thrown when an attempt is made to write to a DTM record which it not locked for writing access.
        /// </exception>
        public IDTMInstanceDataRecord AddRecord(string key)
        {
            lock (((System.Collections.ICollection)_dtmInstanceDataRecords).SyncRoot)
            {
                // The duplicate check runs before the lock check, so a duplicate key reports
                // AddDTMInstanceDataRecordException even on an unlocked record.
                if (_dtmInstanceDataRecords.ContainsKey(key))
                {
                    throw new AddDTMInstanceDataRecordException(
                        DbAdapterResource.AddDtmInstanceDataRecordExceptionDtmInstanceRecordExistsAlready);
                }

                if (!IsLocked)
                {
                    throw new DataRecordNotLockedException(
                        DbAdapterResource.DataRecordNotLockedExceptionCouldNotAddDtmInstanceData);
                }

                var record = new DTMInstanceDataRecord(key);
                _dtmInstanceDataRecords.Add(key, record);

                // Raised inside the list lock, so handlers run while other threads are blocked
                // from the list.
                RaiseDataChangedEvent();

                return record;
            }
        }

        /// <summary>
        /// Removes a instance data record with the given key.
        /// </summary>
        /// <param name="key">The key (e.g. Component ID, etc.) of the deleted record.</param>
        /// <exception cref="RemoveDTMInstanceDataRecordException">
        /// Thrown when the record with the given key does not exist in the instance data.
        /// </exception>
        /// <exception cref="RemoveLockedRecordException">
        /// Thrown when the requested record is locked.
        /// </exception>
        /// <exception cref="DataRecordNotLockedException">
        /// Thrown when an attempt is made to write to a DTM record which it not locked for writing access.
        /// </exception>
        public void RemoveRecord(string key)
        {
            lock (((System.Collections.ICollection)_dtmInstanceDataRecords).SyncRoot)
            {
                if (!_dtmInstanceDataRecords.ContainsKey(key))
                {
                    throw new RemoveDTMInstanceDataRecordException(
                        DbAdapterResource.RemoveDtmInstanceDataRecordExceptionDtmInstanceRecordDoesNotExist);
                }

                if (!IsLocked)
                {
                    throw new DataRecordNotLockedException(
                        DbAdapterResource.DataRecordNotLockedExceptionCouldNotRemoveDtmInstanceData);
                }

                // A record that is not an IDBRecord2 is treated as unlocked and can be removed.
                var record = _dtmInstanceDataRecords[key] as IDBRecord2;
                if (record != null && record.IsLocked)
                {
                    throw new RemoveLockedRecordException(
                        DbAdapterResource.DataRecordNotLockedExceptionCouldNotRemoveDtmInstanceData);
                }

                _dtmInstanceDataRecords.Remove(key);

                RaiseDataChangedEvent();
            }
        }

        /// <summary>
        /// Returns the number of instance data records.
        /// </summary>
        /// <returns>
        /// The number of instance data records.
        /// </returns>
        public int Count()
        {
            // Read without the lock; the value may be stale while another thread adds or removes.
            return _dtmInstanceDataRecords.Count;
        }

        /// <summary>
        /// Determines whether the instance data contains the specified key.
        /// </summary>
        /// <param name="key">The key to search.</param>
        /// <returns>
        /// If the key exists <c>true</c> else <c>false</c>.
        /// </returns>
        public bool DoesInstanceDataExist(string key)
        {
            return _dtmInstanceDataRecords.ContainsKey(key);
        }

        #region Internal Methods

        /// <summary>
        /// Adds a new instance data record with the given key.
        /// </summary>
        /// <param name="key">The key (e.g. Component ID, etc.) of the new record.</param>
        /// <returns>
        /// The new <see cref="IDTMInstanceDataRecord"/> object.
        /// </returns>
        internal IDTMInstanceDataRecord InternalAddRecord(string key)
        {
            // Bypasses the lock check and change event for use while loading; a duplicate key
            // throws ArgumentException from SortedList.
            var record = new DTMInstanceDataRecord(key);

            lock (((System.Collections.ICollection)_dtmInstanceDataRecords).SyncRoot)
            {
                _dtmInstanceDataRecords.Add(key, record);
            }
            return record;
        }

        /// <summary>
        /// Initializes the instance data while loading the container file. Data written from
        /// fetched data and not a priori to access to separated storage.
        /// </summary>
        /// <param name="formatId">The Format ID to set.</param>
        internal void InternalSetFormatId(Guid formatId)
        {
            // Load-time setter: no lock check and no change event, unlike the FormatId property.
            lock(_formatIdLock)
            {
                _formatId = formatId;
            }
        }

        #endregion
    }
}
