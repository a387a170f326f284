// Stands in for the FDT 2 standard's DtmInfo (Cynorix.Dtm): the information a DTM gives about itself.
// Only what its callers use: lorveZa.Model.Device.Fdt keeps it as JSON and reads its Version back
// through FixedJsonVersionConverter.
using System;

namespace Cynorix.Dtm
{
    public class DtmInfo
    {
        public string Name { get; set; }

        public Version Version { get; set; }

        public string Vendor { get; set; }
    }
}
