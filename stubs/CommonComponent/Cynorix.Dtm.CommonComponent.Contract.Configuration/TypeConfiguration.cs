// Stand-in for the DTM component runtime's TypeConfiguration: a device type of a DTM's catalogue entry with its
// identity, data set format, bus categories and the devices it supports on them.
using System.Collections.Generic;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    public abstract class TypeConfiguration
    {
        private readonly List<KeyValuePair<BusCategory, DeviceIdentInfo>> _deviceIdentInfos = new List<KeyValuePair<BusCategory, DeviceIdentInfo>>();

        protected TypeConfiguration(IdentityInfo identity, DatasetFormatId datasetFormatId, BusCategory busCategory)
        {
            Identity = identity;
            DatasetFormatId = datasetFormatId;
            BusCategories = new FdtList<BusCategory>(busCategory);
        }

        public IdentityInfo Identity { get; }

        public DatasetFormatId DatasetFormatId { get; }

        public FdtList<BusCategory> BusCategories { get; }

        public IEnumerable<KeyValuePair<BusCategory, DeviceIdentInfo>> DeviceIdentInfos => _deviceIdentInfos;

        public void AddDeviceIdentInfo(BusCategory busCategory, DeviceIdentInfo deviceIdentInfo)
        {
            _deviceIdentInfos.Add(new KeyValuePair<BusCategory, DeviceIdentInfo>(busCategory, deviceIdentInfo));
        }
    }
}
