// Stand-in for Fdt.Frame.Storage.IDataSubset, an interface of the FDT 2 standard (only what the parts call).
namespace Fdt.Frame.Storage
{
    public interface IDataSubset
    {
        byte[] ReadData();
        void WriteData(byte[] data);
    }
}
