using OEMFDTContainer.Runtime.Callbacks;

namespace SydaRio.FdtContainer.DbAdapter
{
    internal class DTMInstanceDataRecord : IDTMInstanceDataRecord
    {
        private readonly object _dataLock;
        private readonly object _descriptorLock;

        // the data stored within the instance data form
        private byte[] _data;

        // the descriptor stored within the instance data form
        private string _descriptor;

        private bool _isDirty;

        private DtmInstanceDataReader _dataReader;

        /// <summary>
        /// Initializes a new instance of the <see cref="DTMInstanceDataRecord"/> class.
        /// </summary>
        /// <param name="key">The key of the record.</param>
        public DTMInstanceDataRecord(string key)
        {
            Key = key;

            _dataLock = new object();
            _descriptorLock = new object();

            // A new record has no stored data, so it counts as dirty until a data reader is set.
            _isDirty = true;
        }

        /// <summary>
        /// Gets or sets the descriptor.
        /// </summary>
        public string Descriptor
        {
            get { return _descriptor; }
            set
            {
                lock (_descriptorLock)
                {
                    _descriptor = value;
                }
            }
        }

        /// <summary>
        /// Gets the key.
        /// </summary>
        public string Key { get; private set; }

        /// <summary>
        /// Reads the instance data.
        /// </summary>
        /// <returns>The instance data.</returns>
        public byte[] ReadData()
        {
            // Clean data is fetched from the reader each time; a clean record without a reader
            // throws NullReferenceException.
            lock (_dataLock)
            {
                // if not dirty read data from stream
                return _isDirty ? _data : _dataReader.Invoke();
            }
        }

        /// <summary>
        /// Writes the instance data.
        /// </summary>
        /// <param name="data">The instance data.</param>
        public void WriteData(byte[] data)
        {
            lock (_dataLock)
            {
                _data = data;
                _isDirty = true;
            }
        }

        /// <summary>
        /// Determines whether the data is dirty or not.
        /// </summary>
        /// <returns>
        /// <c>True</c> if data is dirty; otherwise, <c>false</c>
        /// </returns>
        internal bool IsDirty()
        {
            return _isDirty;
        }

        /// <summary>
        /// Sets the data reader.
        /// </summary>
        /// <remarks>
        /// Sets the reader invoked to load data from stream after loading DTMTable container file.
        /// </remarks>
        /// <param name="reader">The callback of patterned data reader.</param>
        internal void InternalSetDataReader(DtmInstanceDataReader reader)
        {
            lock(_dataLock)
            {
                _dataReader = reader;
                _isDirty = false;
            }
        }

        /// <summary>
        /// Loads the data on save as.
        /// </summary>
        /// <remarks>
        /// Loads the data from stream before writting them in temporary container file
        /// if data is not dirty.
        /// </remarks>
        internal void InternalLoadDataForSaveAs()
        {
            lock(_dataLock)
            {
                if(!_isDirty)
                {
                    // Pulls stored data into memory before a save-as, since the reader points at
                    // the old container file.
                    _data = _dataReader.Invoke();
                }
            }
        }

        /// <summary>
        /// Reads the data to save.
        /// </summary>
        /// <remarks>
        /// Reads the data to save from the internal version only to be calles by saving to
        /// engineering data container file.
        /// </remarks>
        /// <returns>The byte array with the instance data.</returns>
        internal byte[] InternalReadDataToSave()
        {
            lock(_dataLock)
            {
                var data = _data;
                // The buffer is released after handing it over; a later ReadData on this clean
                // record goes back to the reader.
                _data = null;
                _isDirty = false;

                return data;
            }
        }

        /// <summary>
        /// Sets the descriptor.
        /// </summary>
        /// <param name="descriptor">The descriptor to set.</param>
        internal void InternalSetDescriptor(string descriptor)
        {
            lock (_descriptorLock)
            {
                _descriptor = descriptor;
            }
        }
    }
}
