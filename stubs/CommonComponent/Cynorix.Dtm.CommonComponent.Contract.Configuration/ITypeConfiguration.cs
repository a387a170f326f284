// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System.Collections.Generic;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    /// <summary>A device type a DTM offers.</summary>
    public interface ITypeConfiguration
    {
        IdentityInfo Identity { get; }

        DatasetFormatId DatasetFormatId { get; }

        IEnumerable<BusCategory> BusCategories { get; }
    }
}
