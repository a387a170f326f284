// Stand-in for the DTM component runtime's CompatibleDatasetFormat: a data set format a DTM can also read.
using System;

namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    public class CompatibleDatasetFormat
    {
        public Guid FormatId { get; set; }
    }
}
