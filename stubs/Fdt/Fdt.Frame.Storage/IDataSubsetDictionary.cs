// Stand-in for Fdt.Frame.Storage.IDataSubsetDictionary, a interface of the FDT 2 standard (only what the parts call).
using System;
using System.Collections.Generic;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Datatypes;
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

namespace Fdt.Frame.Storage
{
    public interface IDataSubsetDictionary
    {
        bool TryGetValue(string key, out IDataSubset dataSubset);
        void Add(string key, byte[] data);
        bool Remove(string key);
    }
}
