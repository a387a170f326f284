// Stand-in for the DTM component runtime's TypeConfiguration: a device type a DTM offers: identity, data set format, bus categories and the device identities it supports.
using System;
using System.Collections.Generic;
using Cynorix.Dtm;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    public abstract class TypeConfiguration : ITypeConfiguration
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

        public string Descriptor { get; set; }

        /// <summary>The supported device identities, each with the bus category it is found on.</summary>
        public IEnumerable<KeyValuePair<BusCategory, DeviceIdentInfo>> DeviceIdentInfos => _deviceIdentInfos;

        TypeIdentity ITypeConfiguration.Identity => new TypeIdentity { Name = Identity.Name, Vendor = Identity.Vendor };

        Guid? ITypeConfiguration.DatasetFormatId => DatasetFormatId?.Value;

        public void AddBusCategory(BusCategory busCategory)
        {
            BusCategories.Add(busCategory);
        }

        public void AddDeviceIdentInfo(BusCategory busCategory, DeviceIdentInfo deviceIdentInfo)
        {
            _deviceIdentInfos.Add(new KeyValuePair<BusCategory, DeviceIdentInfo>(busCategory, deviceIdentInfo));
        }
    }
}
