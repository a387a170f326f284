// Stand-in for Cynorix.Dtm.ProcessImage.DeviceProcessImageGroup, the FDT 2 standard's process image entries of one child device.
using System;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.ProcessImage
{
    [DataContract]
    public class DeviceProcessImageGroup : ProcessImageItem
    {
        [DataMember]
        public Guid DtmSystemTag { get; set; }

        [DataMember]
        public FdtList<ProcessImageItem> ProcessImageItems { get; set; }
    }
}
