// Stand-in for Cynorix.Dtm.DataAccess.DataGroup, a class of the FDT 2 standard (only what the parts call).
using System;
using System.Collections.Generic;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Datatypes;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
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

namespace Cynorix.Dtm.DataAccess
{
    public class DataGroup : DataItem
    {
        public DataGroup(string id, string name, FdtList<DataItem> dataItems)
            : base(id, name)
        {

            DataItems = dataItems;
        }

        public FdtList<DataItem> DataItems { get; private set; }
    }
}
