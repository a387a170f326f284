// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Fdt.Frame.Storage
{
    /// <summary>One data stream of a dataset: the bytes last written (null until written).</summary>
    public class InstanceDataStream
    {
        private byte[] _data;

        public byte[] ReadData() => _data == null ? null : (byte[])_data.Clone();

        public void WriteData(byte[] data)
        {
            _data = data == null ? null : (byte[])data.Clone();
        }
    }
}
