using System;
using OEMFDTContainer.Runtime.Callbacks;

namespace SydaRio.FdtContainer.DbAdapter
{
    /// <summary>
    /// Base of every record: a record is written only while locked, and each write raises
    /// DataChanged.
    /// </summary>
    internal abstract class DBRecord2 : IDBRecord2
    {
        private readonly object _lockStateLock = new object();

        public bool IsLocked { get; private set; }

        public event EventHandler DataChanged;

        /// <summary>
        /// Returns false when the record is locked already.
        /// </summary>
        public bool Lock()
        {
            lock (_lockStateLock)
            {
                if (IsLocked)
                {
                    return false;
                }
                IsLocked = true;
                return true;
            }
        }

        public void Unlock()
        {
            lock (_lockStateLock)
            {
                IsLocked = false;
            }
        }

        protected void RaiseDataChangedEvent()
        {
            var handler = DataChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
