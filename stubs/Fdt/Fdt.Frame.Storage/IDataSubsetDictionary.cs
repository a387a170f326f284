// Stand-in for the FDT 2 standard's Fdt.Frame.Storage.IDataSubsetDictionary interface.
using System.Collections.Generic;

using System;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.Channels;
using Cynorix.Dtm.Comparison;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Reporting;
using Cynorix.Dtm.Ui;
using Fdt;
using Fdt.Deployment;
using Fdt.Frame;
using Fdt.Frame.AuditTrail;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;
namespace Fdt.Frame.Storage
{
    public interface IDataSubsetDictionary : IEnumerable<KeyValuePair<string, IDataSubset>>
    {
        IDataSubset this[string key] { get; }
        IDataSubset Add(string key, byte[] data);
        IDataSubset Add(string key, byte[] data, string descriptor);
        void Clear();
        bool ContainsKey(string key);
        bool Remove(string key);
        bool TryGetValue(string key, out IDataSubset dataSubset);
    }
}
