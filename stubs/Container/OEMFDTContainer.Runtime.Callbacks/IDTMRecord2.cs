// Stand-in for the container's DTM record: one DTM's data and instance data.
namespace OEMFDTContainer.Runtime.Callbacks
{
    public interface IDTMRecord2 : IDBRecord2
    {
        string DTMID { get; }
        IDTMInstanceData InstanceData { get; }

        void SaveEngineeringData(byte[] engineeringData);
        byte[] LoadEngineeringData();
        void SaveCustomAttributes(string customAttributesData);
        string LoadCustomAttributes();
    }
}
