// Stand-in for the DTM component runtime's device type of a catalogue entry.
using System;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Infrastructure
{
    public class TypeConfiguration : ITypeConfiguration
    {
        public TypeConfiguration(TypeIdentity identity, Guid? datasetFormatId, FdtList<BusCategory> busCategories)
        {
            Identity = identity;
            DatasetFormatId = datasetFormatId;
            BusCategories = busCategories;
        }

        public FdtList<BusCategory> BusCategories { get; private set; }

        public Guid? DatasetFormatId { get; private set; }

        public TypeIdentity Identity { get; private set; }
    }
}
