using OEMFDTContainer.Runtime.Callbacks;
using SydaRio.FdtContainer.DbAdapter.Exceptions;

namespace SydaRio.FdtContainer.DbAdapter
{
    internal class DTMRecord2 : DBRecord2, IDTMRecord2
    {
        private readonly IDTMInstanceData _dtmInstanceData;
        private readonly object _engineeringDataLock;
        private readonly object _customAttributesLock;
        private string _customAttributes;
        private byte[] _engineeringData;
        /// <summary>
        /// One flag for both engineering data and custom attributes; loading either one clears it
        /// even if the other was changed.
        /// </summary>
        private bool _isDirty;

        public DTMRecord2(string dtmId)
        {
            DTMID = dtmId;
            _dtmInstanceData = new DTMInstanceData();
            _engineeringDataLock = new object();
            _customAttributesLock = new object();
            // Custom attributes start as an empty string, engineering data as null.
            _customAttributes = string.Empty;
            _isDirty = true;
        }

        /// <summary>
        /// Returns the Globally Unique Identifier of this record as defined by the DTM. 
        /// </summary>
        /// <value>
        /// A string representing the GUID of the DTM.
        /// </value>
        public string DTMID { get; private set; }

        public IDTMInstanceData InstanceData
        {
            get { return _dtmInstanceData; }
        }

        /// <summary>
        /// Saves the DTM's engineering data.
        /// </summary>
        /// <param name="engineeringData">The engineering data to save.</param>
        /// <exception cref="DataRecordNotLockedException">
        /// Thrown when an attempt is made to write to a DTM record which it not locked for writing access.
        /// </exception>
        public void SaveEngineeringData(byte[] engineeringData)
        {
            if (!IsLocked)
            {
                throw new DataRecordNotLockedException(
                    DbAdapterResource.DataRecordNotLockedExceptionCouldNotWriteEngineeringData);
            }

            lock (_engineeringDataLock)
            {
                _engineeringData = engineeringData;
                _isDirty = true;
            }

            RaiseDataChangedEvent();
        }

        /// <summary>
        /// Loads the DTM's engineering data.
        /// </summary>
        /// <returns>
        /// The engineering data.
        /// </returns>
        public byte[] LoadEngineeringData()
        {
            // Read without the lock; reads the reference last assigned.
            return _engineeringData;
        }

        /// <summary>
        /// Saves the DTM's custom attributes.
        /// </summary>
        /// <param name="customAttributesData">The custom attributes to save.</param>
        public void SaveCustomAttributes(string customAttributesData)
        {
            if (!IsLocked)
            {
                throw new DataRecordNotLockedException(
                    DbAdapterResource.DataRecordNotLockedExceptionCouldNotWriteCustomAttributes);
            }

            lock (_customAttributesLock)
            {
                _customAttributes = customAttributesData;
                _isDirty = true;
            }

            RaiseDataChangedEvent();
        }

        /// <summary>
        /// Loads the DTM's custom attributes.
        /// </summary>
        /// <returns>
        /// A string containing the custom attributes.
        /// </returns>
        public string LoadCustomAttributes()
        {
            return _customAttributes;
        }

        #region Internal Methods

        /// <summary>
        /// Determines whether this instance is dirty.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance is dirty; otherwise, <c>false</c>.
        /// </returns>
        internal bool IsDirty()
        {
            return _isDirty;
        }

        /// <summary>
        /// Initializes engineering date on load.
        /// </summary>
        /// <param name="data">The data to set.</param>
        internal void SetEnigneeringDataOnLoad(byte[] data)
        {
            lock (_engineeringDataLock)
            {
                _engineeringData = data;
                // Load-time setter: no lock check, no change event, and the record becomes clean.
                _isDirty = false;
            }
        }

        /// <summary>
        /// Gets the engineering data for save.
        /// </summary>
        /// <returns>The engineering data.</returns>
        internal byte[] GetEnigneeringDataForSave()
        {
            return _engineeringData;
        }

        /// <summary>
        /// Initializes custom attributes on load.
        /// </summary>
        /// <param name="customAttributesData">The custom attributes data to set.</param>
        internal void SetCustomAttributesOnLoad(string customAttributesData)
        {
            lock (_customAttributesLock)
            {
                _customAttributes = customAttributesData;
                _isDirty = false;
            }
        }

        /// <summary>
        /// Gets the custom attributes for save.
        /// </summary>
        /// <returns>The custom attributes.</returns>
        internal string GetCustomAttributesForSave()
        {
            return _customAttributes;
        }

        #endregion
    }
}
