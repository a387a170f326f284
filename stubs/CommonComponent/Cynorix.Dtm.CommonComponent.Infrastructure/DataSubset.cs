// Stand-in for the DTM component runtime's data subset: one stored block of instance data.
using Fdt.Frame.Storage;

namespace Cynorix.Dtm.CommonComponent.Infrastructure
{
    public class DataSubset : IDataSubset
    {
        private byte[] _data;

        public DataSubset(string key, byte[] data)
        {
            Key = key;
            _data = data;
        }

        public string Key { get; private set; }

        public string Descriptor { get; set; }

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
