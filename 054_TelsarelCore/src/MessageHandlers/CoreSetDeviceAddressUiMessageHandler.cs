/*
 * Answers the UI request for the editable address of the child DTM most recently added to the
 * channel's sub-topology. The type of that child's address selects one DeviceAddressDetail. HART
 * short addresses 0 to 63 and SystemBus slots 1 to 64 are offered as lists without the addresses
 * held by other children on the same channel. Modbus TCP gets a free-form IP address field, and
 * any other address gets a string field set to "0". The detail is returned in a
 * CoreResponseMessage with an empty error text.
 */
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.Implementations;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Properties;
using Telsarel.Core.Shared;
using Cynorix.Dtm.Network.Hart;
using Cynorix.Dtm.Network.Modbus;
using Telsarel.Datatypes.URSystemBus.Network;
using System.Linq;
using System.Threading.Tasks;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.MessageHandlers
{
    public class CoreSetDeviceAddressUiMessageHandler : CoreMessageHandler
    {
        private static readonly ICoreLogger Logger = LogManager<CoreSetDeviceAddressUiMessageHandler>.GetLogger();
        private readonly ICoreDeviceModel _coreDeviceModel;

        public CoreSetDeviceAddressUiMessageHandler(ICoreDeviceModel coreDeviceModel)
        {
            _coreDeviceModel = coreDeviceModel;
            KnownMessageTypes.Add(Topics.GetChildDeviceAddressDataTopic, async r => await GetChildDeviceAddressData(r));
        }

        private async Task<ICoreResponseMessage> GetChildDeviceAddressData(ICoreRequestMessage request)
        {
            // The last entry of a ToList copy is the newest child; Last() throws if the list is
            // empty, so at least one child must have been added.
            var lastAddedDtm = ((CoreChildSubTopology)_coreDeviceModel.ChildCommunicationChannel.SubTopology).ChildList
                .ToList()
                .Last();
            var errorMessage = string.Empty;

            // The address data is built on a thread-pool thread.
            var result = await Task.Run(() =>
            {
                var currentDeviceAddress = lastAddedDtm.DeviceAddress;
                
                var deviceData = new CoreDeviceAddressData();
                switch (currentDeviceAddress)
                {
                    case HartDeviceAddress hartDeviceAddress:
                        {
                            // Siblings are children on the same channel other than this one by
                            // SystemTag, so the child's own current address stays selectable. The
                            // cast expects every sibling on the channel to hold a
                            // HartDeviceAddress.
                            var usedAddresses =
                                ((CoreChildSubTopology)_coreDeviceModel.ChildCommunicationChannel.SubTopology).ChildList
                                .ToList()
                                .Where(x => x.ChannelId == lastAddedDtm.ChannelId && x.SystemTag != lastAddedDtm.SystemTag)
                                .Select(x =>((HartDeviceAddress)x.DeviceAddress).ShortAddress);

                            // Except also drops duplicates. Example: siblings at 0 and 2 give "1",
                            // "3", "4" up to "63". The current address is kept if it is in this
                            // list, otherwise the first free one is offered, and First() throws
                            // when all 64 are taken.
                            var notUsedAddresses = Enumerable.Range(0,64)
                                .ToArray()
                                .Except(usedAddresses)
                                .Select(x => x.ToString()).ToArray();

                            //device address:
                            deviceData.DeviceAddressDetails.Add(new DeviceAddressDetail
                            {
                                Label = Resources.SetHartDeviceShortAddressLabel,
                                AddressTypeInfo = AddressDataTypeInfo.Number,
                                Descriptor = Resources.SetHartDeviceShortAddressDescriptor,
                                Error = "",
                                Value = !string.IsNullOrEmpty(hartDeviceAddress.ShortAddress.ToString()) && notUsedAddresses.Contains(hartDeviceAddress.ShortAddress.ToString())?
                                    hartDeviceAddress.ShortAddress.ToString():
                                    notUsedAddresses.First(),
                                Max = 63,
                                Min = 0,
                                AddressList = notUsedAddresses
                            });
                            break;
                        }
                    case SystemBusDeviceAddress systemBusDeviceAddress:
                        {
                            var usedAddresses =
                                ((CoreChildSubTopology)_coreDeviceModel.ChildCommunicationChannel.SubTopology).ChildList
                                .ToList()
                                .Where(x => x.ChannelId == lastAddedDtm.ChannelId && x.SystemTag != lastAddedDtm.SystemTag)
                                .Select(x => ((SystemBusDeviceAddress)x.DeviceAddress).Address);

                            //sonderfall System-Koppler da hier 1 - 64 als mögliche Einstellung angezeigt werden soll[IBS-720]

                            var maxSlots = Enumerable.Range(1, 64).Select(i => (byte)i).ToArray();
                            // Byte values 1 to 64 are compared with the sibling slots. Example:
                            // siblings in slots 1 and 3 with the current slot at 3 offer "2", the
                            // first free slot.
                            var notUsedAddresses = maxSlots
                                .Except(usedAddresses)
                                .Select(x => x.ToString())
                                .ToArray();

                            //device address:
                            deviceData.DeviceAddressDetails.Add(new DeviceAddressDetail
                            {
                                Label = Resources.SetModuleSlotNumberLabel,
                                AddressTypeInfo = AddressDataTypeInfo.Number,
                                Descriptor = Resources.SetSlotNumberDescriptor,
                                Error = "",
                                Value = (!string.IsNullOrEmpty(systemBusDeviceAddress.Address.ToString()) && notUsedAddresses.Contains(systemBusDeviceAddress.Address.ToString())) ?
                                    systemBusDeviceAddress.Address.ToString() :
                                    notUsedAddresses.First(),
                                Max = 64,
                                Min = 1,
                                AddressList = notUsedAddresses
                            });
                            break;
                        }
                    // A TCP address has no list or Min/Max; the field just shows the current
                    // TcpAddress.
                    case ModbusDeviceTcpAddress tcpAddress:
                        deviceData.DeviceAddressDetails.Add(new DeviceAddressDetail
                        {
                            Label = Resources.SetIPAddressLabel,
                            AddressTypeInfo = AddressDataTypeInfo.IpAddress,
                            Descriptor = Resources.SetIPAddressDescriptor,
                            Error = "",
                            Value = tcpAddress.TcpAddress,
                        });
                        break;
                    // Any other address type, including a null DeviceAddress, which matches no
                    // type pattern, falls back to a plain string field with the value "0".
                    default:
                        deviceData.DeviceAddressDetails.Add(new DeviceAddressDetail
                        {
                            Label = Resources.SetDeviceAddresLabel,
                            AddressTypeInfo = AddressDataTypeInfo.String,
                            Descriptor = Resources.SetDeviceAddressDescriptor,
                            Error = "",
                            Value = "0",
                        });
                        break;
                }

                return deviceData;
            });

            return new CoreResponseMessage(request.RequestId, request.Topic, result, errorMessage);
        }
    }
}
