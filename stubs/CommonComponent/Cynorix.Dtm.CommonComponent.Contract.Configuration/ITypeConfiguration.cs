// Stand-in for Cynorix.Dtm.CommonComponent.Contract.Configuration.ITypeConfiguration, an interface of the DTM component runtime (only what the parts call).
using System;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    public interface ITypeConfiguration
    {
        FdtList<BusCategory> BusCategories { get; }
        Guid? DatasetFormatId { get; }
        TypeIdentity Identity { get; }
    }
}
