// Stand-in for the container's DB record interface: a record is written only while locked.
using System;

namespace OEMFDTContainer.Runtime.Callbacks
{
    public interface IDBRecord2
    {
        bool IsLocked { get; }

        event EventHandler DataChanged;

        bool Lock();

        void Unlock();
    }
}
