/*
 * Serves UI requests for the child devices of the communication channel. One topic returns each
 * child's channel, instance name, tag and address; another rewrites Modbus TCP addresses. Both
 * handlers are registered in the constructor against topic keys in KnownMessageTypes. Each reads
 * the child list from the channel's sub-topology, cast to CoreChildSubTopology. Responses carry
 * the request's id and topic back so the caller can match them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.Network.Modbus;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.Implementations;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;

namespace Telsarel.Core.MessageHandlers
{
  public class ChildListTableUiMessageHandler : CoreMessageHandler
  {
    private readonly ICoreDeviceModel _coreDeviceModel;

    public ChildListTableUiMessageHandler(ICoreDeviceModel coreDeviceModel)
    {
      _coreDeviceModel = coreDeviceModel;

      // Register the actions for the specific command handlers.
      KnownMessageTypes.Add(Topics.GetChildDtmListTopic, async (r) => await ReadChildDtmList(r));
      KnownMessageTypes.Add(Topics.SetChildDtmAddressTopic, async (r) => await SetChildDtmAddress(r));
    }

    #region Handlers

    private async Task<ICoreResponseMessage> ReadChildDtmList(ICoreRequestMessage request)
    {
      var topologyData = new CoreTopologyData();
      var info = await Task.Run(() => ((CoreChildSubTopology)_coreDeviceModel.ChildCommunicationChannel.SubTopology).ChildList.ToList());
      var error = string.Empty; // Currently there is not error to send

      // Rows are read-only while the device is online or the user level is Observer or lower; the
      // same flag is applied to every row.
      var isDisabled = _coreDeviceModel.IsOnline || _coreDeviceModel.DtmComponent.RuntimeInformation.UserInfo.Level <= Fdt.UserInfo.UserLevel.Observer;
      info.ForEach(cl =>
      {
        var data = new CoreChildDtmData(cl.ChannelId, cl.DtmInstanceName, cl.SystemTag, cl.DeviceAddress, isDisabled);
        topologyData.CoreTopologyDataInfo.Add(data);
      });

      return new CoreResponseMessage(request.RequestId, request.Topic, topologyData, error);
    }

    private async Task<ICoreResponseMessage> SetChildDtmAddress(ICoreRequestMessage request)
    {
      var error = string.Empty;
      // The payload maps a child's SystemTag to its new TCP address text; any other payload type
      // gives null, and the call then changes nothing.
      var requestList = request.Payload as Dictionary<System.Guid, string>;

      try
      {
        var info = await Task.Run(() => ((CoreChildSubTopology)_coreDeviceModel.ChildCommunicationChannel.SubTopology).ChildList.ToList());

        // Addresses are only changed offline, and only when both the request and the child list
        // have entries.
        if (!_coreDeviceModel.IsOnline && requestList != null && requestList.Any() && info != null && info.Any())
        {
          foreach (var childInfo in requestList)
          {
            var topologyItem = info.FirstOrDefault(c => c.SystemTag == childInfo.Key);
            var deviceAddress = topologyItem?.DeviceAddress as ModbusDeviceTcpAddress;

            // Only children with a Modbus TCP address whose current value differs are touched, so
            // an unchanged address causes no DTM round trip.
            if (deviceAddress != null && deviceAddress.TcpAddress != childInfo.Value)
            {
              using (var dtmProxy = _coreDeviceModel.DtmComponent.FrameApplication.Topology.EndGetDtm(_coreDeviceModel.DtmComponent.FrameApplication.Topology.BeginGetDtm(topologyItem.SystemTag, null, null)))
              {
                var protocolAddressInfo = dtmProxy.NetworkData.GetAddressInfo(Fdt.Modbus.ModbusTCPInfo.ProtocolId);

                if (protocolAddressInfo != null)
                {
                  ((DeviceAddress<ModbusDeviceTcpAddress>)protocolAddressInfo.DeviceAddresses[0]).ProtocolSpecificDeviceAddress.TcpAddress = childInfo.Value;
                  // The cached topology entry is updated together with the DTM's first device
                  // address so a later list read shows the new value.
                  deviceAddress.TcpAddress = childInfo.Value;
                }

                dtmProxy.NetworkData.SetAddressInfo(protocolAddressInfo);
              }
            }
          }
        }
      }
      catch (System.Exception e)
      {
        // A failure stops the remaining entries; changes already written stay, and the message is
        // returned in place of a payload.
        error = e.Message;
      }

      return new CoreResponseMessage(request.RequestId, request.Topic, null, error);
    }

    #endregion
  }
}
