// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System;

namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{

    /// <summary>The format of a device type's data set.</summary>
    public class DatasetFormatId
    {
        public DatasetFormatId(Guid value)
        {
            Value = value;
        }

        public Guid Value { get; }
    }
}
