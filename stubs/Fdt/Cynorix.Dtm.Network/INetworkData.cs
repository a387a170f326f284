// Stand-in for the FDT 2 standard's Cynorix.Dtm.Network.INetworkData interface.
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
namespace Cynorix.Dtm.Network
{
    public interface INetworkData
    {
        Fdt.FdtList<Fdt.BusCategory> ActiveProtocols { get; set; }
        event Cynorix.Dtm.Network.AddressInfoChangedEventHandler AddressInfoChanged;
        Cynorix.Dtm.Network.AddressInfo GetAddressInfo(System.Guid protocolId);
        Cynorix.Dtm.Network.NetworkDataInfo GetNetworkDataInfo(System.Guid protocolId);
        event Cynorix.Dtm.Network.NetworkDataInfoChangedEventHandler NetworkDataInfoChanged;
        void SetAddressInfo(Cynorix.Dtm.Network.AddressInfo deviceAddresses);
        void SetNetworkData(Cynorix.Dtm.Network.NetworkData networkData);
    }
}
