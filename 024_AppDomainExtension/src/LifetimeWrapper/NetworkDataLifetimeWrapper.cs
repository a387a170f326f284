/*
 * Exposes a DTM's network data through INetworkData: the active protocol list, address and network
 * data lookups and updates, and two change events. Getters, setters and methods pass straight
 * through to the wrapped proxy. The address and network data events are relayed: the wrapper hooks
 * the proxy once per event when that event gains its first local handler, and unhooks it when the
 * event loses its last.
 */
#pragma warning disable 1591
using System;
using System.Security.Permissions;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Ui;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Comparison;
using Cynorix.Dtm.Reporting;
using Cynorix.Communication;
using Fdt.Frame;
using AppDomainExtension.LifetimeWrapper;
namespace AppDomainExtension.LifetimeWrapper {
internal class NetworkDataLifetimeWrapper : AppDomainExtension.LifetimeWrapper.LifetimeWrapperBase<NetworkDataProxy>, Cynorix.Dtm.Network.INetworkData {
internal NetworkDataLifetimeWrapper(NetworkDataProxy proxy) : base(proxy) {}
/// <summary>
/// Both directions go to the proxy, and the wrapper keeps no copy of the list, so a read reflects
/// whatever the proxy currently holds.
/// </summary>
public Fdt.FdtList<Fdt.BusCategory> ActiveProtocols { get { return Proxy.ActiveProtocols; }set { Proxy.ActiveProtocols = value; }}
public event Cynorix.Dtm.Network.AddressInfoChangedEventHandler AddressInfoChanged {
add {
// The proxy is hooked only for the first local handler; later adds just extend the multicast
// field.
if (_addressInfoChangedEventHandler == null) { Proxy.AddressInfoChanged += new Cynorix.Dtm.Network.AddressInfoChangedEventHandler(RaiseAddressInfoChanged); }
_addressInfoChangedEventHandler += value; }
remove {
_addressInfoChangedEventHandler -= value;
if (_addressInfoChangedEventHandler == null) { Proxy.AddressInfoChanged -= new Cynorix.Dtm.Network.AddressInfoChangedEventHandler(RaiseAddressInfoChanged); } }
}
private Cynorix.Dtm.Network.AddressInfoChangedEventHandler  _addressInfoChangedEventHandler;
/// <summary>
/// Relays the DTM system tag, protocol id and changed device address references, unchanged, to
/// every local handler.
/// </summary>
private void RaiseAddressInfoChanged(System.Guid  dtmSystemTag, System.Guid  protocolId, Fdt.FdtList<Fdt.IdReference>  changedDeviceAddresses) {
if (_addressInfoChangedEventHandler != null) {
_addressInfoChangedEventHandler(dtmSystemTag, protocolId, changedDeviceAddresses);}}
public event Cynorix.Dtm.Network.NetworkDataInfoChangedEventHandler NetworkDataInfoChanged {
add {
if (_networkDataInfoChangedEventHandler == null) { Proxy.NetworkDataInfoChanged += new Cynorix.Dtm.Network.NetworkDataInfoChangedEventHandler(RaiseNetworkDataInfoChanged); }
_networkDataInfoChangedEventHandler += value; }
remove {
_networkDataInfoChangedEventHandler -= value;
if (_networkDataInfoChangedEventHandler == null) { Proxy.NetworkDataInfoChanged -= new Cynorix.Dtm.Network.NetworkDataInfoChangedEventHandler(RaiseNetworkDataInfoChanged); } }
}
private Cynorix.Dtm.Network.NetworkDataInfoChangedEventHandler  _networkDataInfoChangedEventHandler;
private void RaiseNetworkDataInfoChanged(System.Guid  dtmSystemTag, System.Guid  protocolId, Fdt.FdtList<Fdt.IdReference>  changedNetworkDataItems) {
if (_networkDataInfoChangedEventHandler != null) {
_networkDataInfoChangedEventHandler(dtmSystemTag, protocolId, changedNetworkDataItems);}}
/// <summary>
/// GetAddressInfo and GetNetworkDataInfo select by protocol id, while the two setters take whole
/// objects. All four return or accept whatever the proxy does, with no checks here.
/// </summary>
public Cynorix.Dtm.Network.AddressInfo GetAddressInfo(System.Guid  protocolId) {
return Proxy.GetAddressInfo(protocolId);}
public void SetAddressInfo(Cynorix.Dtm.Network.AddressInfo  deviceAddresses) {
Proxy.SetAddressInfo(deviceAddresses);}
public Cynorix.Dtm.Network.NetworkDataInfo GetNetworkDataInfo(System.Guid  protocolId) {
return Proxy.GetNetworkDataInfo(protocolId);}
public void SetNetworkData(Cynorix.Dtm.Network.NetworkData  networkData) {
Proxy.SetNetworkData(networkData);}
}
}
