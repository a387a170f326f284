using OEMFDTContainer.Runtime.Callbacks;

namespace SydaRio.FdtContainer.DbAdapter
{
    /// <summary>
    /// One device node's data inside a project topology. Saving requires the record to be locked,
    /// while loading does not.
    /// </summary>
    internal class TopologyRecord2 :
        DBRecord2,
        ITopologyRecord2
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="TopologyRecord2"/> class.
        /// </summary>
        /// <param name="nodeId">The node id.</param>
        public TopologyRecord2(string nodeId)
        {
            NodeID = nodeId;

            _engineeringDataLock = new object();
            _customAttributesDataLock = new object();
            // A new node starts dirty, so it is persisted on the next save. Loading through the
            // Internal setters marks it clean.
            _isDirty = true;
        }
        #endregion

        /// <summary>
        /// Gets the node ID.
        /// </summary>
        /// <value>The node ID.</value>
        public string NodeID { get; private set; }


        /// <summary>
        /// Saves the engineering data.
        /// </summary>
        /// <param name="engineeringData">The engineering data.</param>
        /// <exception cref="DataRecordNotLockedException"></exception>
        public void SaveEngineeringData(byte[] engineeringData)
        {
            if (!IsLocked)
            {
                // Saving while unlocked throws. The data stays unchanged and no change event is
                // raised.
                throw new Exceptions.DataRecordNotLockedException(DbAdapterResource.DataRecordNotLockedExceptionCouldNotSaveTopologyEngineeringData);
            }
            lock (_engineeringDataLock)
            {
                _engineeringData = engineeringData;
                _isDirty = true;
            }
            // Raised after the lock is released, so listeners never run while holding the data
            // lock.
            RaiseDataChangedEvent();
        }

        /// <summary>
        /// Loads the engineering data.
        /// </summary>
        /// <returns>Bytes data.</returns>
        public byte[] LoadEngineeringData()
        {
            return _engineeringData;
        }

        /// <summary>
        /// Saves the custom attributes.
        /// </summary>
        /// <param name="customAttributesData">The custom attributes data.</param>
        /// <exception cref="DataRecordNotLockedException"></exception>
        public void SaveCustomAttributes(string customAttributesData)
        {

            if (!IsLocked)
            {
                throw new Exceptions.DataRecordNotLockedException(DbAdapterResource.DataRecordNotLockedExceptionCouldNotSaveTopologyCustomAttributes);
            }
            lock (_customAttributesDataLock)
            {
                _customAttributesData = customAttributesData;
                _isDirty = true;
            }
            RaiseDataChangedEvent();
        }

        /// <summary>
        /// Loads the custom attributes.
        /// </summary>
        /// <returns>Xml data.</returns>
        public string LoadCustomAttributes()
        {
            return _customAttributesData;
        }

        /// <summary>
        /// Determines whether this instance is dirty.
        /// </summary>
        /// <returns>True if dirty.</returns>
        internal bool IsDirty()
        {
            return _isDirty;
        }

        /// <summary>
        /// Internals the set enigneering data.
        /// </summary>
        /// <param name="data">The data.</param>
        internal void InternalSetEnigneeringData(byte[] data)
        {
            lock (_engineeringDataLock)
            {
                _engineeringData = data;
                // The engineering data and custom attributes share one dirty flag, so loading
                // either part marks the whole record clean.
                _isDirty = false;
            }
        }

        /// <summary>
        /// Internals the set custom attributes.
        /// </summary>
        /// <param name="customAttributesData">The custom attributes data.</param>
        internal void InternalSetCustomAttributes(string customAttributesData)
        {
            lock (_customAttributesDataLock)
            {
                _customAttributesData = customAttributesData;
                _isDirty = false;
            }
        }

        #region Fields
        private readonly object _engineeringDataLock;
        private readonly object _customAttributesDataLock;
        private byte[] _engineeringData;
        private string _customAttributesData;
        private bool _isDirty;
        #endregion
    }
}
