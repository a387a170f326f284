// Stand-in for the container's DTM instance data record: a key, a descriptor and bytes.
namespace OEMFDTContainer.Runtime.Callbacks
{
    public interface IDTMInstanceDataRecord
    {
        string Key { get; }
        string Descriptor { get; set; }

        byte[] ReadData();
        void WriteData(byte[] data);
    }
}
