// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System.Collections.Generic;
using Cynorix.Dtm;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{

    /// <summary>A device type a DTM offers: identity, data set format, bus categories and the devices it supports.</summary>
    public class TypeConfiguration : ITypeConfiguration
    {
        private readonly List<BusCategory> _busCategories = new List<BusCategory>();
        private readonly List<KeyValuePair<BusCategory, DeviceIdentInfo>> _deviceIdentInfos = new List<KeyValuePair<BusCategory, DeviceIdentInfo>>();

        protected TypeConfiguration(IdentityInfo identity, DatasetFormatId datasetFormatId, BusCategory busCategory)
        {
            Identity = identity;
            DatasetFormatId = datasetFormatId;
            _busCategories.Add(busCategory);
        }

        public TypeConfiguration(IdentityInfo identity, DatasetFormatId datasetFormatId, IEnumerable<BusCategory> busCategories)
        {
            Identity = identity;
            DatasetFormatId = datasetFormatId;
            _busCategories.AddRange(busCategories);
        }

        public IdentityInfo Identity { get; }

        public DatasetFormatId DatasetFormatId { get; }

        public IEnumerable<BusCategory> BusCategories => _busCategories;

        public string Descriptor { get; set; }

        /// <summary>The supported devices, each with the bus category it is found on.</summary>
        public IEnumerable<KeyValuePair<BusCategory, DeviceIdentInfo>> DeviceIdentInfos => _deviceIdentInfos;

        public void AddBusCategory(BusCategory busCategory)
        {
            _busCategories.Add(busCategory);
        }

        public void AddDeviceIdentInfo(BusCategory busCategory, DeviceIdentInfo deviceIdentInfo)
        {
            _deviceIdentInfos.Add(new KeyValuePair<BusCategory, DeviceIdentInfo>(busCategory, deviceIdentInfo));
        }
    }
}
