// Stand-in for the container's DTM instance data: keyed records of one DTM.
using System;

namespace OEMFDTContainer.Runtime.Callbacks
{
    public interface IDTMInstanceData : IDBRecord2
    {
        Guid FormatId { get; set; }
        IDTMInstanceDataRecord this[string key] { get; }
        IDTMInstanceDataRecord this[int index] { get; }

        IDTMInstanceDataRecord AddRecord(string key);
        void RemoveRecord(string key);
        int Count();
        bool DoesInstanceDataExist(string key);
    }
}
