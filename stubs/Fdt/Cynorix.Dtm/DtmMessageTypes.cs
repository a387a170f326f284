// Stand-in for Cynorix.Dtm.DtmMessageTypes, the FDT 2 list of the message types a DTM UI channel understands (only what the parts call).
using System;
using Fdt;

namespace Cynorix.Dtm
{
    public class DtmMessageTypes
    {
        public FdtList<Type> RequestTypes { get; set; } = new FdtList<Type>();

        public FdtList<Type> EventTypes { get; set; } = new FdtList<Type>();
    }
}
