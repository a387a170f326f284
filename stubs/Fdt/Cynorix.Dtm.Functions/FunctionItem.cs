// Stand-in for Cynorix.Dtm.Functions.FunctionItem, a class of the FDT 2 standard (only what the parts call).
using System;
using System.Collections.Generic;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Datatypes;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.DataAccess;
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

namespace Cynorix.Dtm.Functions
{
    public abstract class FunctionItem
    {
        public string Label { get; set; }
        public string Descriptor { get; set; }
    }
}
