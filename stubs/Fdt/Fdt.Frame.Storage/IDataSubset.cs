// Stand-in for the FDT 2 standard's Fdt.Frame.Storage.IDataSubset interface.
namespace Fdt.Frame.Storage
{
    public interface IDataSubset
    {
        string Descriptor { get; set; }
        string Key { get; }
        byte[] ReadData();
        void WriteData(byte[] data);
    }
}
