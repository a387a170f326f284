// Stand-in for the container's DTM table of a project record.
namespace OEMFDTContainer.Runtime.Callbacks
{
    public interface IDTMTable2
    {
        IDTMRecord2 this[string dtmId] { get; }
        IDTMRecord2 this[int index] { get; }

        IDTMRecord2 Add(string dtmId);
        void RemoveDTM(string dtmId);
        int Count();
        bool DoesDtmIdExist(string dtmId);
    }
}
