// Stand-in for the FDT 2 standard's Fdt.Frame.ITrace interface.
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
using System.Runtime.Serialization;
namespace Fdt.Frame
{
    public interface ITrace
    {
        void TraceEvent(TraceEventType eventType, String classification, String message, ISerializable[] data);
        void TraceEvent(TraceEventType eventType, String classification, String message);
    }
}
