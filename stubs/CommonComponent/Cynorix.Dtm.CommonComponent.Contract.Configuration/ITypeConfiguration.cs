// Stand-in for Cynorix.Dtm.CommonComponent.Contract.Configuration.ITypeConfiguration, an interface of the DTM component runtime (only what the parts call).
using System.Collections.Generic;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    public interface ITypeConfiguration
    {
        IEnumerable<BusCategory> BusCategories { get; }
        DatasetFormatId DatasetFormatId { get; }
        IdentityInfo Identity { get; }
    }
}
