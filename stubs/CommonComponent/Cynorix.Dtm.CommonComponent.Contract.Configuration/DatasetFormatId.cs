// Stand-in for the DTM component runtime's DatasetFormatId: the format of a device type's data set.
using System;

namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    public class DatasetFormatId
    {
        public DatasetFormatId(string value)
        {
            Value = new Guid(value);
        }

        public DatasetFormatId(Guid value)
        {
            Value = value;
        }

        public Guid Value { get; }
    }
}
