// Stand-in for the DTM component runtime's data subset: one stored block of instance data.
using Fdt.Frame.Storage;

namespace Cynorix.Dtm.CommonComponent.Infrastructure
{
    public class DataSubset : IDataSubset
    {
        private byte[] _data;

        public DataSubset(byte[] data)
        {
            _data = data;
        }

        public byte[] ReadData()
        {
            return _data == null ? null : (byte[])_data.Clone();
        }

        public void WriteData(byte[] data)
        {
            _data = data == null ? null : (byte[])data.Clone();
        }
    }
}
