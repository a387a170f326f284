// Stand-in for Cynorix.Datatypes.EnumEntry, a class of the FDT 2 standard (only what the parts call).
using System;
using System.Collections.Generic;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Modbus;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.Network.Modbus;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Reporting;
using Cynorix.Dtm.Ui;
using Fdt;
using Fdt.Frame;
using Fdt.Frame.AuditTrail;
using Fdt.Frame.Storage;

namespace Cynorix.Datatypes
{
    public class EnumEntry
    {
        public EnumEntry(uint index, string label)
        {
            Index = index;
            Label = label;
        }

        public string Label { get; private set; }
        public uint Index { get; private set; }
    }
}
