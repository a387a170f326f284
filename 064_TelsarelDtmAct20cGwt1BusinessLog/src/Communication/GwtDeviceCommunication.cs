/*
 * Wraps a generic Modbus parameter reader/writer for a gateway device and adds one-at-a-time
 * access, hash-driven reloading and restart handling. Each public entry point waits on one
 * semaphore and then calls a Locked variant. The Locked variants call one another directly, so the
 * semaphore is taken only once per public call. Reads first check the gateway and station
 * configuration hash values and reload whole parameter groups only when a hash is reported.
 * Network writes and factory-default restores end in a soft reset that saves the register at
 * LockRegisterAddress, restarts the device, waits for it to answer and writes the saved value
 * back.
 */
namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.Communication
{
    using Fdt;
    using Cynorix.Communication.Modbus;
    using
        System.Threading;
    using Cynorix.Communication;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using Telsarel.Dtm.Common.BusinessLogic.Communication;
    using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
    using System.Diagnostics;
    using Cynorix.Dtm.CommonComponent.Contract;
    using System.Collections.Generic;
    using Telsarel.Dtm.Act20cGwt1.Shared.Messages;
    using Telsarel.Dtm.Act20cGwt1.Shared;
    using Fdt.Frame.Ui;
    using SydaRio.DtmManager.Parameter.Model;
    using SydaRio.DtmManager.Communication;
    using ConfigDataset = Telsarel.Dtm.Act20cGwt1.Shared.Definitions.ParameterIds;
    using OnlineDataset = Telsarel.Dtm.Act20cGwt1.Shared.Definitions.ParameterIds;

    /// <summary>
    /// Implements IDeviceCommunicationAsync by passing parameter traffic to an inner
    /// DeviceCommunicationAsync and sending raw Modbus register requests for reset, lock and
    /// factory-default handling. Apart from the injected services and the semaphore it holds no
    /// state.
    /// </summary>
    internal class GwtDeviceCommunication : IDeviceCommunicationAsync
    {
        /// <summary>
        /// Parameter IDs covered by the station configuration hash: for each index 01 to 32, the
        /// config hash, four ID strings, product code, revision, serial number and vendor ID,
        /// followed by StationConfigHashValue itself. When a requested ID is found here,
        /// RefreshOnlineDatasetFromDeviceLockedAsync reads the hash values first instead of reading
        /// that ID directly.
        /// </summary>
        private static readonly ReadOnlyCollection<string> StationConfigParametersWithHash =
            new ReadOnlyCollection<string>(new[]
                {
                    "ReferenceListConfigHash01", "ReferenceListIdString1Device01", "ReferenceListIdString2Device01", "ReferenceListIdString3Device01", "ReferenceListIdString4Device01", "ReferenceListProductCode01",
                    "ReferenceListRevisionNumber01", "ReferenceListSerialNumber01", "ReferenceListVendorId01", "ReferenceListConfigHash02", "ReferenceListIdString1Device02", "ReferenceListIdString2Device02", "ReferenceListIdString3Device02",
                    "ReferenceListIdString4Device02", "ReferenceListProductCode02", "ReferenceListRevisionNumber02", "ReferenceListSerialNumber02", "ReferenceListVendorId02", "ReferenceListConfigHash03", "ReferenceListIdString1Device03",
                    "ReferenceListIdString2Device03", "ReferenceListIdString3Device03", "ReferenceListIdString4Device03", "ReferenceListProductCode03", "ReferenceListRevisionNumber03", "ReferenceListSerialNumber03", "ReferenceListVendorId03",
                    "ReferenceListConfigHash04", "ReferenceListIdString1Device04", "ReferenceListIdString2Device04", "ReferenceListIdString3Device04", "ReferenceListIdString4Device04", "ReferenceListProductCode04", "ReferenceListRevisionNumber04",
                    "ReferenceListSerialNumber04", "ReferenceListVendorId04", "ReferenceListConfigHash05", "ReferenceListIdString1Device05", "ReferenceListIdString2Device05", "ReferenceListIdString3Device05", "ReferenceListIdString4Device05",
                    "ReferenceListProductCode05", "ReferenceListRevisionNumber05", "ReferenceListSerialNumber05", "ReferenceListVendorId05", "ReferenceListConfigHash06", "ReferenceListIdString1Device06", "ReferenceListIdString2Device06",
                    "ReferenceListIdString3Device06", "ReferenceListIdString4Device06", "ReferenceListProductCode06", "ReferenceListRevisionNumber06", "ReferenceListSerialNumber06", "ReferenceListVendorId06", "ReferenceListConfigHash07",
                    "ReferenceListIdString1Device07", "ReferenceListIdString2Device07", "ReferenceListIdString3Device07", "ReferenceListIdString4Device07", "ReferenceListProductCode07", "ReferenceListRevisionNumber07", "ReferenceListSerialNumber07",
                    "ReferenceListVendorId07", "ReferenceListConfigHash08", "ReferenceListIdString1Device08", "ReferenceListIdString2Device08", "ReferenceListIdString3Device08", "ReferenceListIdString4Device08", "ReferenceListProductCode08",
                    "ReferenceListRevisionNumber08", "ReferenceListSerialNumber08", "ReferenceListVendorId08", "ReferenceListConfigHash09", "ReferenceListIdString1Device09", "ReferenceListIdString2Device09", "ReferenceListIdString3Device09",
                    "ReferenceListIdString4Device09", "ReferenceListProductCode09", "ReferenceListRevisionNumber09", "ReferenceListSerialNumber09", "ReferenceListVendorId09", "ReferenceListConfigHash10", "ReferenceListIdString1Device10",
                    "ReferenceListIdString2Device10", "ReferenceListIdString3Device10", "ReferenceListIdString4Device10", "ReferenceListProductCode10", "ReferenceListRevisionNumber10", "ReferenceListSerialNumber10", "ReferenceListVendorId10",
                    "ReferenceListConfigHash11", "ReferenceListIdString1Device11", "ReferenceListIdString2Device11", "ReferenceListIdString3Device11", "ReferenceListIdString4Device11", "ReferenceListProductCode11", "ReferenceListRevisionNumber11",
                    "ReferenceListSerialNumber11", "ReferenceListVendorId11", "ReferenceListConfigHash12", "ReferenceListIdString1Device12", "ReferenceListIdString2Device12", "ReferenceListIdString3Device12", "ReferenceListIdString4Device12",
                    "ReferenceListProductCode12", "ReferenceListRevisionNumber12", "ReferenceListSerialNumber12", "ReferenceListVendorId12", "ReferenceListConfigHash13", "ReferenceListIdString1Device13", "ReferenceListIdString2Device13",
                    "ReferenceListIdString3Device13", "ReferenceListIdString4Device13", "ReferenceListProductCode13", "ReferenceListRevisionNumber13", "ReferenceListSerialNumber13", "ReferenceListVendorId13", "ReferenceListConfigHash14",
                    "ReferenceListIdString1Device14", "ReferenceListIdString2Device14", "ReferenceListIdString3Device14", "ReferenceListIdString4Device14", "ReferenceListProductCode14", "ReferenceListRevisionNumber14",
                    "ReferenceListSerialNumber14", "ReferenceListVendorId14", "ReferenceListConfigHash15", "ReferenceListIdString1Device15", "ReferenceListIdString2Device15", "ReferenceListIdString3Device15", "ReferenceListIdString4Device15",
                    "ReferenceListProductCode15", "ReferenceListRevisionNumber15", "ReferenceListSerialNumber15", "ReferenceListVendorId15", "ReferenceListConfigHash16", "ReferenceListIdString1Device16", "ReferenceListIdString2Device16",
                    "ReferenceListIdString3Device16", "ReferenceListIdString4Device16", "ReferenceListProductCode16", "ReferenceListRevisionNumber16", "ReferenceListSerialNumber16", "ReferenceListVendorId16", "ReferenceListConfigHash17",
                    "ReferenceListIdString1Device17", "ReferenceListIdString2Device17", "ReferenceListIdString3Device17", "ReferenceListIdString4Device17", "ReferenceListProductCode17", "ReferenceListRevisionNumber17", "ReferenceListSerialNumber17",
                    "ReferenceListVendorId17", "ReferenceListConfigHash18", "ReferenceListIdString1Device18", "ReferenceListIdString2Device18", "ReferenceListIdString3Device18", "ReferenceListIdString4Device18", "ReferenceListProductCode18",
                    "ReferenceListRevisionNumber18", "ReferenceListSerialNumber18", "ReferenceListVendorId18", "ReferenceListConfigHash19", "ReferenceListIdString1Device19", "ReferenceListIdString2Device19", "ReferenceListIdString3Device19",
                    "ReferenceListIdString4Device19", "ReferenceListProductCode19", "ReferenceListRevisionNumber19", "ReferenceListSerialNumber19", "ReferenceListVendorId19", "ReferenceListConfigHash20", "ReferenceListIdString1Device20",
                    "ReferenceListIdString2Device20", "ReferenceListIdString3Device20", "ReferenceListIdString4Device20", "ReferenceListProductCode20", "ReferenceListRevisionNumber20", "ReferenceListSerialNumber20", "ReferenceListVendorId20",
                    "ReferenceListConfigHash21", "ReferenceListIdString1Device21", "ReferenceListIdString2Device21", "ReferenceListIdString3Device21", "ReferenceListIdString4Device21", "ReferenceListProductCode21", "ReferenceListRevisionNumber21",
                    "ReferenceListSerialNumber21", "ReferenceListVendorId21", "ReferenceListConfigHash22", "ReferenceListIdString1Device22", "ReferenceListIdString2Device22", "ReferenceListIdString3Device22", "ReferenceListIdString4Device22",
                    "ReferenceListProductCode22", "ReferenceListRevisionNumber22", "ReferenceListSerialNumber22", "ReferenceListVendorId22", "ReferenceListConfigHash23", "ReferenceListIdString1Device23", "ReferenceListIdString2Device23",
                    "ReferenceListIdString3Device23", "ReferenceListIdString4Device23", "ReferenceListProductCode23", "ReferenceListRevisionNumber23", "ReferenceListSerialNumber23", "ReferenceListVendorId23", "ReferenceListConfigHash24",
                    "ReferenceListIdString1Device24", "ReferenceListIdString2Device24", "ReferenceListIdString3Device24", "ReferenceListIdString4Device24", "ReferenceListProductCode24", "ReferenceListRevisionNumber24",
                    "ReferenceListSerialNumber24", "ReferenceListVendorId24", "ReferenceListConfigHash25", "ReferenceListIdString1Device25", "ReferenceListIdString2Device25", "ReferenceListIdString3Device25", "ReferenceListIdString4Device25",
                    "ReferenceListProductCode25", "ReferenceListRevisionNumber25", "ReferenceListSerialNumber25", "ReferenceListVendorId25", "ReferenceListConfigHash26", "ReferenceListIdString1Device26", "ReferenceListIdString2Device26",
                    "ReferenceListIdString3Device26", "ReferenceListIdString4Device26", "ReferenceListProductCode26", "ReferenceListRevisionNumber26", "ReferenceListSerialNumber26", "ReferenceListVendorId26", "ReferenceListConfigHash27",
                    "ReferenceListIdString1Device27", "ReferenceListIdString2Device27", "ReferenceListIdString3Device27", "ReferenceListIdString4Device27", "ReferenceListProductCode27", "ReferenceListRevisionNumber27", "ReferenceListSerialNumber27",
                    "ReferenceListVendorId27", "ReferenceListConfigHash28", "ReferenceListIdString1Device28", "ReferenceListIdString2Device28", "ReferenceListIdString3Device28", "ReferenceListIdString4Device28", "ReferenceListProductCode28",
                    "ReferenceListRevisionNumber28", "ReferenceListSerialNumber28", "ReferenceListVendorId28", "ReferenceListConfigHash29", "ReferenceListIdString1Device29", "ReferenceListIdString2Device29", "ReferenceListIdString3Device29",
                    "ReferenceListIdString4Device29", "ReferenceListProductCode29", "ReferenceListRevisionNumber29", "ReferenceListSerialNumber29", "ReferenceListVendorId29", "ReferenceListConfigHash30", "ReferenceListIdString1Device30",
                    "ReferenceListIdString2Device30", "ReferenceListIdString3Device30", "ReferenceListIdString4Device30", "ReferenceListProductCode30", "ReferenceListRevisionNumber30", "ReferenceListSerialNumber30", "ReferenceListVendorId30",
                    "ReferenceListConfigHash31", "ReferenceListIdString1Device31", "ReferenceListIdString2Device31", "ReferenceListIdString3Device31", "ReferenceListIdString4Device31", "ReferenceListProductCode31", "ReferenceListRevisionNumber31",
                    "ReferenceListSerialNumber31", "ReferenceListVendorId31", "ReferenceListConfigHash32", "ReferenceListIdString1Device32", "ReferenceListIdString2Device32", "ReferenceListIdString3Device32", "ReferenceListIdString4Device32",
                    "ReferenceListProductCode32", "ReferenceListRevisionNumber32", "ReferenceListSerialNumber32", "ReferenceListVendorId32",
                    nameof(OnlineDataset.StationConfigHashValue),
                });

        /// <summary>
        /// The same station IDs as the list above but without StationConfigHashValue. This is what
        /// gets reloaded when the station hash is reported, so the hash, which has already been
        /// read, is not read a second time. Both lists have to change together, or a station ID
        /// could be skipped on a hash hit or never reloaded.
        /// </summary>
        private static readonly ReadOnlyCollection<string> StationConfigParametersWithoutHash =
                new ReadOnlyCollection<string>(new[]
                    {
                        "ReferenceListConfigHash01", "ReferenceListIdString1Device01", "ReferenceListIdString2Device01", "ReferenceListIdString3Device01", "ReferenceListIdString4Device01", "ReferenceListProductCode01",
                        "ReferenceListRevisionNumber01", "ReferenceListSerialNumber01", "ReferenceListVendorId01", "ReferenceListConfigHash02", "ReferenceListIdString1Device02", "ReferenceListIdString2Device02", "ReferenceListIdString3Device02",
                        "ReferenceListIdString4Device02", "ReferenceListProductCode02", "ReferenceListRevisionNumber02", "ReferenceListSerialNumber02", "ReferenceListVendorId02", "ReferenceListConfigHash03", "ReferenceListIdString1Device03",
                        "ReferenceListIdString2Device03", "ReferenceListIdString3Device03", "ReferenceListIdString4Device03", "ReferenceListProductCode03", "ReferenceListRevisionNumber03", "ReferenceListSerialNumber03", "ReferenceListVendorId03",
                        "ReferenceListConfigHash04", "ReferenceListIdString1Device04", "ReferenceListIdString2Device04", "ReferenceListIdString3Device04", "ReferenceListIdString4Device04", "ReferenceListProductCode04", "ReferenceListRevisionNumber04",
                        "ReferenceListSerialNumber04", "ReferenceListVendorId04", "ReferenceListConfigHash05", "ReferenceListIdString1Device05", "ReferenceListIdString2Device05", "ReferenceListIdString3Device05", "ReferenceListIdString4Device05",
                        "ReferenceListProductCode05", "ReferenceListRevisionNumber05", "ReferenceListSerialNumber05", "ReferenceListVendorId05", "ReferenceListConfigHash06", "ReferenceListIdString1Device06", "ReferenceListIdString2Device06",
                        "ReferenceListIdString3Device06", "ReferenceListIdString4Device06", "ReferenceListProductCode06", "ReferenceListRevisionNumber06", "ReferenceListSerialNumber06", "ReferenceListVendorId06", "ReferenceListConfigHash07",
                        "ReferenceListIdString1Device07", "ReferenceListIdString2Device07", "ReferenceListIdString3Device07", "ReferenceListIdString4Device07", "ReferenceListProductCode07", "ReferenceListRevisionNumber07", "ReferenceListSerialNumber07",
                        "ReferenceListVendorId07", "ReferenceListConfigHash08", "ReferenceListIdString1Device08", "ReferenceListIdString2Device08", "ReferenceListIdString3Device08", "ReferenceListIdString4Device08", "ReferenceListProductCode08",
                        "ReferenceListRevisionNumber08", "ReferenceListSerialNumber08", "ReferenceListVendorId08", "ReferenceListConfigHash09", "ReferenceListIdString1Device09", "ReferenceListIdString2Device09", "ReferenceListIdString3Device09",
                        "ReferenceListIdString4Device09", "ReferenceListProductCode09", "ReferenceListRevisionNumber09", "ReferenceListSerialNumber09", "ReferenceListVendorId09", "ReferenceListConfigHash10", "ReferenceListIdString1Device10",
                        "ReferenceListIdString2Device10", "ReferenceListIdString3Device10", "ReferenceListIdString4Device10", "ReferenceListProductCode10", "ReferenceListRevisionNumber10", "ReferenceListSerialNumber10", "ReferenceListVendorId10",
                        "ReferenceListConfigHash11", "ReferenceListIdString1Device11", "ReferenceListIdString2Device11", "ReferenceListIdString3Device11", "ReferenceListIdString4Device11", "ReferenceListProductCode11", "ReferenceListRevisionNumber11",
                        "ReferenceListSerialNumber11", "ReferenceListVendorId11", "ReferenceListConfigHash12", "ReferenceListIdString1Device12", "ReferenceListIdString2Device12", "ReferenceListIdString3Device12", "ReferenceListIdString4Device12",
                        "ReferenceListProductCode12", "ReferenceListRevisionNumber12", "ReferenceListSerialNumber12", "ReferenceListVendorId12", "ReferenceListConfigHash13", "ReferenceListIdString1Device13", "ReferenceListIdString2Device13",
                        "ReferenceListIdString3Device13", "ReferenceListIdString4Device13", "ReferenceListProductCode13", "ReferenceListRevisionNumber13", "ReferenceListSerialNumber13", "ReferenceListVendorId13", "ReferenceListConfigHash14",
                        "ReferenceListIdString1Device14", "ReferenceListIdString2Device14", "ReferenceListIdString3Device14", "ReferenceListIdString4Device14", "ReferenceListProductCode14", "ReferenceListRevisionNumber14",
                        "ReferenceListSerialNumber14", "ReferenceListVendorId14", "ReferenceListConfigHash15", "ReferenceListIdString1Device15", "ReferenceListIdString2Device15", "ReferenceListIdString3Device15", "ReferenceListIdString4Device15",
                        "ReferenceListProductCode15", "ReferenceListRevisionNumber15", "ReferenceListSerialNumber15", "ReferenceListVendorId15", "ReferenceListConfigHash16", "ReferenceListIdString1Device16", "ReferenceListIdString2Device16",
                        "ReferenceListIdString3Device16", "ReferenceListIdString4Device16", "ReferenceListProductCode16", "ReferenceListRevisionNumber16", "ReferenceListSerialNumber16", "ReferenceListVendorId16", "ReferenceListConfigHash17",
                        "ReferenceListIdString1Device17", "ReferenceListIdString2Device17", "ReferenceListIdString3Device17", "ReferenceListIdString4Device17", "ReferenceListProductCode17", "ReferenceListRevisionNumber17", "ReferenceListSerialNumber17",
                        "ReferenceListVendorId17", "ReferenceListConfigHash18", "ReferenceListIdString1Device18", "ReferenceListIdString2Device18", "ReferenceListIdString3Device18", "ReferenceListIdString4Device18", "ReferenceListProductCode18",
                        "ReferenceListRevisionNumber18", "ReferenceListSerialNumber18", "ReferenceListVendorId18", "ReferenceListConfigHash19", "ReferenceListIdString1Device19", "ReferenceListIdString2Device19", "ReferenceListIdString3Device19",
                        "ReferenceListIdString4Device19", "ReferenceListProductCode19", "ReferenceListRevisionNumber19", "ReferenceListSerialNumber19", "ReferenceListVendorId19", "ReferenceListConfigHash20", "ReferenceListIdString1Device20",
                        "ReferenceListIdString2Device20", "ReferenceListIdString3Device20", "ReferenceListIdString4Device20", "ReferenceListProductCode20", "ReferenceListRevisionNumber20", "ReferenceListSerialNumber20", "ReferenceListVendorId20",
                        "ReferenceListConfigHash21", "ReferenceListIdString1Device21", "ReferenceListIdString2Device21", "ReferenceListIdString3Device21", "ReferenceListIdString4Device21", "ReferenceListProductCode21", "ReferenceListRevisionNumber21",
                        "ReferenceListSerialNumber21", "ReferenceListVendorId21", "ReferenceListConfigHash22", "ReferenceListIdString1Device22", "ReferenceListIdString2Device22", "ReferenceListIdString3Device22", "ReferenceListIdString4Device22",
                        "ReferenceListProductCode22", "ReferenceListRevisionNumber22", "ReferenceListSerialNumber22", "ReferenceListVendorId22", "ReferenceListConfigHash23", "ReferenceListIdString1Device23", "ReferenceListIdString2Device23",
                        "ReferenceListIdString3Device23", "ReferenceListIdString4Device23", "ReferenceListProductCode23", "ReferenceListRevisionNumber23", "ReferenceListSerialNumber23", "ReferenceListVendorId23", "ReferenceListConfigHash24",
                        "ReferenceListIdString1Device24", "ReferenceListIdString2Device24", "ReferenceListIdString3Device24", "ReferenceListIdString4Device24", "ReferenceListProductCode24", "ReferenceListRevisionNumber24",
                        "ReferenceListSerialNumber24", "ReferenceListVendorId24", "ReferenceListConfigHash25", "ReferenceListIdString1Device25", "ReferenceListIdString2Device25", "ReferenceListIdString3Device25", "ReferenceListIdString4Device25",
                        "ReferenceListProductCode25", "ReferenceListRevisionNumber25", "ReferenceListSerialNumber25", "ReferenceListVendorId25", "ReferenceListConfigHash26", "ReferenceListIdString1Device26", "ReferenceListIdString2Device26",
                        "ReferenceListIdString3Device26", "ReferenceListIdString4Device26", "ReferenceListProductCode26", "ReferenceListRevisionNumber26", "ReferenceListSerialNumber26", "ReferenceListVendorId26", "ReferenceListConfigHash27",
                        "ReferenceListIdString1Device27", "ReferenceListIdString2Device27", "ReferenceListIdString3Device27", "ReferenceListIdString4Device27", "ReferenceListProductCode27", "ReferenceListRevisionNumber27", "ReferenceListSerialNumber27",
                        "ReferenceListVendorId27", "ReferenceListConfigHash28", "ReferenceListIdString1Device28", "ReferenceListIdString2Device28", "ReferenceListIdString3Device28", "ReferenceListIdString4Device28", "ReferenceListProductCode28",
                        "ReferenceListRevisionNumber28", "ReferenceListSerialNumber28", "ReferenceListVendorId28", "ReferenceListConfigHash29", "ReferenceListIdString1Device29", "ReferenceListIdString2Device29", "ReferenceListIdString3Device29",
                        "ReferenceListIdString4Device29", "ReferenceListProductCode29", "ReferenceListRevisionNumber29", "ReferenceListSerialNumber29", "ReferenceListVendorId29", "ReferenceListConfigHash30", "ReferenceListIdString1Device30",
                        "ReferenceListIdString2Device30", "ReferenceListIdString3Device30", "ReferenceListIdString4Device30", "ReferenceListProductCode30", "ReferenceListRevisionNumber30", "ReferenceListSerialNumber30", "ReferenceListVendorId30",
                        "ReferenceListConfigHash31", "ReferenceListIdString1Device31", "ReferenceListIdString2Device31", "ReferenceListIdString3Device31", "ReferenceListIdString4Device31", "ReferenceListProductCode31", "ReferenceListRevisionNumber31",
                        "ReferenceListSerialNumber31", "ReferenceListVendorId31", "ReferenceListConfigHash32", "ReferenceListIdString1Device32", "ReferenceListIdString2Device32", "ReferenceListIdString3Device32", "ReferenceListIdString4Device32",
                        "ReferenceListProductCode32", "ReferenceListRevisionNumber32", "ReferenceListSerialNumber32", "ReferenceListVendorId32",
                    });

        /// <summary>
        /// Gateway IDs covered by GatewayConfigHashValue, with the hash itself last. The nameof
        /// entries through the ConfigDataset alias resolve to the bare member name, so they compare
        /// equal to plain string literals with the same text.
        /// </summary>
        private static readonly ReadOnlyCollection<string> ConfigParametersWithHash =
            new ReadOnlyCollection<string>(new[]
                {
                    "DeviceTag", "IPv4Address", "IPv4AddressAssignmentMode", "IPv4DefaultGateway", "IPv4SubnetMask", nameof(ConfigDataset.ModbusProcessValueDataFormat), "TCPPort",
                    "NE107PrimDiagSetup04DuplicateCCDeviceAddress", nameof(ConfigDataset.NE107PrimDiagSetup01NewCCDevice), nameof(ConfigDataset.NE107PrimDiagSetup02MissingCCDevice),
                    nameof(ConfigDataset.NE107PrimDiagSetup03InvalidCCDevice), nameof(ConfigDataset.NE107PrimDiagSetup04DuplicateCCDeviceAddress), nameof(ConfigDataset.NE107PrimDiagSetup05GatewayFault),
                    nameof(ConfigDataset.NE107PrimDiagSetup06NoLinkAtRemoteBus), nameof(ConfigDataset.NE107PrimDiagSetup07SyncInProgress), nameof(ConfigDataset.NE107PrimDiagSetup08LocalBusCommDisturbed),
                    nameof(ConfigDataset.GatewayConfigHashValue),
                });

        /// <summary>
        /// Gateway IDs that are reloaded when GatewayConfigHashValue is reported as changed. It is
        /// the list above minus the hash.
        /// </summary>
        private static readonly ReadOnlyCollection<string> ConfigParametersWithoutHash =
            new ReadOnlyCollection<string>(new[]
                {
                    "DeviceTag", "IPv4Address", "IPv4AddressAssignmentMode", "IPv4DefaultGateway", "IPv4SubnetMask", nameof(ConfigDataset.ModbusProcessValueDataFormat), "TCPPort",
                    "NE107PrimDiagSetup04DuplicateCCDeviceAddress", nameof(ConfigDataset.NE107PrimDiagSetup01NewCCDevice), nameof(ConfigDataset.NE107PrimDiagSetup02MissingCCDevice),
                    nameof(ConfigDataset.NE107PrimDiagSetup03InvalidCCDevice), nameof(ConfigDataset.NE107PrimDiagSetup04DuplicateCCDeviceAddress), nameof(ConfigDataset.NE107PrimDiagSetup05GatewayFault),
                    nameof(ConfigDataset.NE107PrimDiagSetup06NoLinkAtRemoteBus), nameof(ConfigDataset.NE107PrimDiagSetup07SyncInProgress), nameof(ConfigDataset.NE107PrimDiagSetup08LocalBusCommDisturbed),
                });

        /// <summary>
        /// Holding register that is read before a soft reset and written back afterwards. A saved
        /// value of zero is not written back.
        /// </summary>
        private const ushort LockRegisterAddress = 0x804A;

        /// <summary>
        /// Supplies the logger and the frame application. The frame application's FrameUi decides
        /// whether the restart wait shows progress or is a plain delay.
        /// </summary>
        private readonly IDtmComponentAsync _dtmComponent;

        /// <summary>
        /// Receives OnAddressParametersChanged when a soft reset follows a change of IPv4Address or
        /// TCPPort, or follows a factory restore that includes network settings.
        /// </summary>
        private readonly IGwtEventAggregator _gwtEventAggregator;

        /// <summary>
        /// Inner parameter reader/writer built over the online dataset and the bus mapping model.
        /// Every parameter read and write in this class goes through it. Reset, lock and
        /// factory-default requests are sent directly on the connection instead.
        /// </summary>
        private readonly IDeviceCommunicationAsync _deviceCommunication;

        /// <summary>
        /// Single-slot gate that lets at most one public operation run at a time, so a refresh
        /// cannot interleave its requests with a write or a restart. SemaphoreSlim is not
        /// reentrant, so a Locked method must never call a public method; if it did, it would wait
        /// on itself forever.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Captured once at construction. A later change to dtmComponent.Logger is not seen here.
        /// </summary>
        private readonly IDtmLogger _logger;

        /// <summary>
        /// Stores the services and builds the inner communication object once. dtmComponent must be
        /// non-null because its Logger is read here, and the same logger is handed to the inner
        /// object.
        /// </summary>
        public GwtDeviceCommunication(IDtmComponentAsync dtmComponent, IGwtEventAggregator gwtEventAggregator, OnlineParameterModel onlineDataset, BusMappingModelBase busMappingModel)
        {
            this._dtmComponent = dtmComponent;
            this._gwtEventAggregator = gwtEventAggregator;
            this._logger = dtmComponent.Logger;
            this._deviceCommunication = new DeviceCommunicationAsync<ModbusTransactionRequest, ModbusTransactionResponse>(onlineDataset, busMappingModel, this._dtmComponent.Logger);
        }

        public async Task<IEnumerable<string>> WriteParametersToDeviceAsync(IDeviceConnection deviceConnection, IEnumerable<string> parameterIds)
        {
            // Waits with no timeout or token, so a caller queues behind any running operation.
            // That includes a soft reset, which can take about 95 seconds across its waits: up to
            // 60 seconds of reset retries, 5 seconds of delay and up to 30 seconds of polling.
            await this._semaphore.WaitAsync().ConfigureAwait(false);
            try
            {
                // The cast requires a Modbus connection. Any other IDeviceConnection throws
                // InvalidCastException inside the try, so the semaphore is still released.
                return await this.WriteParametersToDeviceLockedAsync((IDeviceConnection<ModbusTransactionRequest, ModbusTransactionResponse>)deviceConnection, parameterIds).ConfigureAwait(false);
            }
            finally
            {
                // Released in finally, so an exception from the write, the refresh or the reset
                // cannot leave every later call waiting forever.
                this._semaphore.Release();
            }
        }

        public async Task<IEnumerable<string>> RefreshOnlineDatasetFromDeviceAsync(IDeviceConnection deviceConnection, IEnumerable<string> parameterIds)
        {
            await this._semaphore.WaitAsync().ConfigureAwait(false);

            try
            {
                // Same gate and the same Modbus-connection cast as the write path. An
                // InvalidCastException here also leaves through the finally.
                return await this.RefreshOnlineDatasetFromDeviceLockedAsync((IDeviceConnection<ModbusTransactionRequest, ModbusTransactionResponse>)deviceConnection, parameterIds).ConfigureAwait(false);
            }
            finally
            {
                this._semaphore.Release();
            }
        }

        /// <summary>
        /// Wraps the single ID in an array and goes through the public overload, so the semaphore
        /// is taken exactly once. A null parameterId is passed on as an array that holds null.
        /// </summary>
        public Task<IEnumerable<string>> RefreshOnlineDatasetFromDeviceAsync(IDeviceConnection deviceConnection, string parameterId)
        {
            return this.RefreshOnlineDatasetFromDeviceAsync(deviceConnection, new[] { parameterId });
        }

        /// <summary>
        /// Unlike the other public methods, this one takes an already-typed Modbus connection. It
        /// is serialized with reads and writes through the same semaphore.
        /// </summary>
        public async Task<IEnumerable<string>> RestoreFactoryDefaultsAsync(IDeviceConnection<ModbusTransactionRequest, ModbusTransactionResponse> deviceConnection, RestoreFactoryDefaultsOptions options)
        {
            await this._semaphore.WaitAsync().ConfigureAwait(false);

            try
            {
                return await this.RestoreFactoryDefaultsLockedAsync(deviceConnection, options).ConfigureAwait(false);
            }
            finally
            {
                this._semaphore.Release();
            }
        }

        /// <summary>
        /// Restarts the device while keeping the lock register. The steps are: read the lock value,
        /// request the reset, optionally announce changed address data, wait about five seconds,
        /// poll until the device answers or 30 seconds pass, then write the old lock value back if
        /// it was non-zero. cancellationToken governs only the first lock read; later steps use
        /// their own tokens or none.
        /// </summary>
        private async Task PerformSoftResetAsync(IDeviceConnection<ModbusTransactionRequest, ModbusTransactionResponse> deviceConnection, bool requiresUpdateOfNetworkData, CancellationToken cancellationToken)
        {
            // Read before the reset. If this read throws, or the reply is not a holding-register
            // response, the exception ends the operation before any reset is sent.
            var lockValueBeforeReset = await this.ReadLockValueAsync(deviceConnection, cancellationToken).ConfigureAwait(false);
            // Returns after a successful reset request or after about 60 seconds of retries,
            // whichever comes first. It does not report which of the two happened.
            await this.SendResetMessageAsync(deviceConnection).ConfigureAwait(false);

            if (requiresUpdateOfNetworkData)
            {
                // Raised right after the reset request and before the device is polled again on
                // the same connection object.
                this.UpdateNetworkDataInterface();
            }

            var frameUi = this._dtmComponent.FrameApplication.FrameUi;

            // With no frame UI the wait is a plain 5-second delay. With one, the same 5 seconds
            // are split into five 1-second steps with progress shown.
            if (frameUi == null)
            {
                await Task.Delay(5000).ConfigureAwait(false);
            }
            else
            {
                using (var progressUi = frameUi.ShowProgress("Restarting device...", null))
                {
                    // Progress reaches 20, 40, 60, 80 and 100 after each second, since i runs from
                    // 1 to 5 and is multiplied by 20.
                    for (var i = 1; i <= 5; i++)
                    {
                        await Task.Delay(1000).ConfigureAwait(false);
                        progressUi.UpdateProgress(new ProgressInfo(i * 20));
                    }
                }
            }

            // Set only when polling succeeds within 30 seconds. It controls the success log, not
            // the lock restore.
            var deviceReached = false;

            try
            {
                // Polling gives up after 30 seconds. The source is disposed on leaving the block,
                // whether or not a read succeeded.
                using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(30)))
                {
                    // Loops until a read comes back without a Modbus error. When the 30-second
                    // token fires, it throws OperationCanceledException, which skips setting
                    // deviceReached.
                    await this.RepeatedlyReadLockValueAsync(deviceConnection, cts.Token).ConfigureAwait(false);
                    deviceReached = true;
                }
            }
            catch (OperationCanceledException)
            {
                // Continue with attempt to restore lock
            }

            // A saved value of zero is not restored. A non-zero value is written back even when
            // polling timed out, with no cancellation token, and any exception from that write or
            // its read-back propagates to the caller.
            if (lockValueBeforeReset != 0)
            {
                await this.TryWriteLockValueAsync(deviceConnection, lockValueBeforeReset, CancellationToken.None).ConfigureAwait(false);
            }

            // Only the successful-poll path logs. A timed-out restart returns without a message.
            if (deviceReached)
            {
                this._logger.LogVerbose(this, "Restarted Gateway device successfully.");
            }
        }

        /// <summary>
        /// IDs whose write triggers a soft reset in WriteParametersToDeviceLockedAsync. The
        /// comparison is exact and case-sensitive.
        /// </summary>
        private static bool IsNetworkSettingParameter(string parameterId)
        {
            return parameterId == nameof(OnlineDataset.IPv4Address) ||
                   parameterId == nameof(OnlineDataset.IPv4AddressAssignmentMode) ||
                   parameterId == nameof(OnlineDataset.IPv4DefaultGateway) ||
                   parameterId == nameof(OnlineDataset.IPv4SubnetMask) ||
                   parameterId == nameof(OnlineDataset.TCPPort);
        }

        /// <summary>
        /// The subset of the network settings that also raises the address-changed event during the
        /// reset. For example, writing only IPv4SubnetMask resets without the event, while writing
        /// TCPPort resets with it.
        /// </summary>
        private static bool IsAddressParameter(string parameterId)
        {
            return parameterId == nameof(OnlineDataset.IPv4Address) ||
                   parameterId == nameof(OnlineDataset.TCPPort);
        }

        /// <summary>
        /// Refreshes the requested parameters but reads hash-covered groups only when their hash is
        /// reported. Example: requesting DeviceTag and an ID X that is in neither list reads both
        /// hash values. If the inner refresh returns GatewayConfigHashValue, X plus every
        /// ConfigParametersWithoutHash entry are reloaded, and the result starts with
        /// GatewayConfigHashValue. If it returns nothing, only X is read and DeviceTag is not read
        /// at all. The caller must already hold the semaphore, and a null parameterIds throws from
        /// ToArray.
        /// </summary>
        private async Task<IEnumerable<string>> RefreshOnlineDatasetFromDeviceLockedAsync(IDeviceConnection<ModbusTransactionRequest, ModbusTransactionResponse> deviceConnection, IEnumerable<string> parameterIds)
        {
            // Start a stopwatch to measure the time
            var overallstopwatch = Stopwatch.StartNew();

            // Convert the parameterIds to an array
            var parameterIdArray = parameterIds as string[] ?? parameterIds.ToArray();

            // get a list of parameters whose managed hash is in the station config
            var requestedParametersWithHashInStationConfig = parameterIdArray.Where(s => StationConfigParametersWithHash.Contains(s));

            // get a list of parameters whose managed hash is in the gateway config
            var requestedParametersWithHashInGatewayConfig = parameterIdArray.Where(s => ConfigParametersWithHash.Contains(s));

            // ConfigParametersWithHash and StationConfigParametersWithHash are disjunctive so there are no element that are contained in both lists. this means that the intersection is completely empty.
            // so this linq expression returns the elements that are not part of any list
            var otherRequestedParameters = parameterIdArray.Except(ConfigParametersWithHash).Except(StationConfigParametersWithHash);

            // check whether any hash is amongst the requested canges
            var hasStationChanges = requestedParametersWithHashInStationConfig.Any();
            // A requested hash ID counts as well, since each hash is a member of its own WithHash
            // list.
            var hasGatewayChanges = requestedParametersWithHashInGatewayConfig.Any();
            
            // Both flags stay false when no hash-covered ID was requested, which leaves only the
            // other IDs to reload.
            var hasGatewayConfigHashChanged = false;
            var hasStationConfigHashChanged = false;

            // Both hashes are read together even if only one group was requested. So a request for
            // a single station ID can also trigger a full gateway reload.
            if (hasGatewayChanges || hasStationChanges)
            {
                // Start a stopwatch to measure the time for reading the hash values from the device
                var hashRefreshStopWatch = Stopwatch.StartNew();

                // Refresh the hash values using the existing device communication
                var hashRefreshResult = await this._deviceCommunication.RefreshOnlineDatasetFromDeviceAsync(deviceConnection, new[] { nameof(OnlineDataset.GatewayConfigHashValue), nameof(OnlineDataset.StationConfigHashValue) });

                // Only membership of the two hash IDs is used from this result. The hash IDs are
                // added to changes by the checks below, not by copying this list.
                var hashes = hashRefreshResult.ToList();

                // Stop the hash refresh stopwatch
                hashRefreshStopWatch.Stop();

                // A reported GatewayConfigHashValue is treated as a change anywhere in the gateway
                // group.
                hasGatewayConfigHashChanged = hashes.Contains(nameof(OnlineDataset.GatewayConfigHashValue));

                hasStationConfigHashChanged = hashes.Contains(nameof(OnlineDataset.StationConfigHashValue));
            }

            // otherRequestedParameters comes from Except, which also drops duplicate IDs, so each
            // of those IDs is reloaded at most once. The LINQ queries above are deferred and are
            // enumerated only here and in the Any calls.
            var parametersToReload = new List<string>(otherRequestedParameters);
            // Collects the hash IDs found and then the IDs the inner reload reports, in that
            // order.
            var changes = new List<string>();

            if (hasGatewayConfigHashChanged)
            {
                // Reloads the whole gateway group regardless of which gateway IDs were requested.
                // Requested gateway IDs are covered by this and are not read on their own.
                parametersToReload.AddRange(ConfigParametersWithoutHash);
                // Added by hand because the hash was read by the earlier call and is absent from
                // ConfigParametersWithoutHash, so the reload result will not contain it.
                changes.Add(nameof(OnlineDataset.GatewayConfigHashValue));
            }

            if (hasStationConfigHashChanged)
            {
                // Same rule for the station group: every station ID except the hash is reloaded,
                // and the hash ID is recorded directly.
                parametersToReload.AddRange(StationConfigParametersWithoutHash);
                changes.Add(nameof(OnlineDataset.StationConfigHashValue));
            }

            // If there are any parameters to refresh, perform the refresh using the existing device communication
            if (parametersToReload.Any())
            {
                // Start a stopwatch to measure the time for refreshing other parameters
                var stopWatch = Stopwatch.StartNew();

                // Refresh the remaining parameters using the existing device communication
                changes.AddRange(await this._deviceCommunication.RefreshOnlineDatasetFromDeviceAsync(deviceConnection, parametersToReload).ConfigureAwait(false));

                // Stop the refresh stopwatch
                stopWatch.Stop();
            }

            // Stop the overall stopwatch
            overallstopwatch.Stop();

            // Holds the hash IDs first (gateway, then station), then whatever the inner reload
            // reported. An empty request returns an empty list with no device traffic.
            return changes;
        }

        /// <summary>
        /// Writes through the inner object, then re-reads the configuration hashes, then resets the
        /// device if any network setting was written. Returns the written IDs followed by the
        /// refresh changes. The refresh runs before the reset, so values the device changes during
        /// the restart are not in the result.
        /// </summary>
        private async Task<IEnumerable<string>> WriteParametersToDeviceLockedAsync(IDeviceConnection<ModbusTransactionRequest, ModbusTransactionResponse> deviceConnection, IEnumerable<string> parameterIds)
        {
            var parameterIdArray = parameterIds as string[] ?? parameterIds.ToArray();
            // ToList makes the result a List, so the refresh changes can be appended. Which IDs
            // appear depends on what the inner write reports.
            var writtenParameters = (await this._deviceCommunication.WriteParametersToDeviceAsync(deviceConnection, parameterIdArray).ConfigureAwait(false)).ToList();

            // GatewayConfigHashValue is itself in ConfigParametersWithHash, so this forces reading
            // both hash values. A reported gateway hash reloads the gateway group, and a reported
            // station hash reloads the station group as well.
            var changedParameters = await this.RefreshOnlineDatasetFromDeviceLockedAsync(deviceConnection, new[] { nameof(OnlineDataset.GatewayConfigHashValue), }).ConfigureAwait(false);

            // Example: writing IPv4SubnetMask and DeviceTag resets with
            // requiresUpdateOfNetworkData false. Adding TCPPort to the same write makes it true.
            if (parameterIdArray.Any(IsNetworkSettingParameter))
            {
                var requiresUpdateOfNetworkData = parameterIdArray.Any(IsAddressParameter);
                // The parameters have already been written by this point, so an exception during
                // the reset surfaces after the device holds the new values.
                await this.PerformSoftResetAsync(deviceConnection, requiresUpdateOfNetworkData, CancellationToken.None).ConfigureAwait(false);
            }

            // No de-duplication is done. An ID that was written and is also reported by the
            // refresh appears twice.
            writtenParameters.AddRange(changedParameters);
            return writtenParameters;
        }

        /// <summary>
        /// Polls the lock register until the device answers without a Modbus error. It retries at
        /// once after an error response or after any exception, which is only logged. Apart from
        /// success, the only exit is cancellation: the check at the top of each pass throws once
        /// the token fires.
        /// </summary>
        private async Task<ushort> RepeatedlyReadLockValueAsync(IDeviceConnection<ModbusTransactionRequest, ModbusTransactionResponse> deviceConnection, CancellationToken cancellationToken)
        {
            // The same request object is reused for every attempt.
            var request = new ModbusReadHoldingRegistersRequest(LockRegisterAddress, 1);

            ushort lockValueBeforeReset;

            while (true)
            {
                // Placed outside the try, so cancellation escapes instead of being swallowed by
                // the catch below. A cancellation thrown inside the request is logged first and
                // then thrown here on the next pass.
                cancellationToken.ThrowIfCancellationRequested();

                try
                {
                    var response = (ModbusReadHoldingRegistersResponse)await deviceConnection.CommunicationRequestAsync(request, cancellationToken).ConfigureAwait(false);

                    // An error response is not an exception, so the loop simply tries again.
                    if (response.ErrorInformation == null)
                    {
                        // Quantity 1 was requested, so only index 0 is read.
                        lockValueBeforeReset = response.RegisterValues[0];
                        break;
                    }
                }
                catch (Exception ex)
                {
                    // This also catches request failures and the InvalidCastException thrown when
                    // the reply is not a holding-register response. The loop continues after
                    // logging.
                    this._logger.LogVerbose(this, ex.Message);
                }
            }

            // PerformSoftResetAsync ignores this value and uses only the fact that a read
            // succeeded.
            return lockValueBeforeReset;
        }

        /// <summary>
        /// Sends the reset request once, then again every 500 ms until one succeeds or 60000 ms
        /// have passed since the first attempt, which gives up to about 120 retries. An exception
        /// from any attempt is not caught and ends the loop.
        /// </summary>
        private async Task SendResetMessageAsync(IDeviceConnection<ModbusTransactionRequest, ModbusTransactionResponse> deviceConnection)
        {
            var stopwatch = Stopwatch.StartNew();
            var success = await this.RequestDeviceResetAsync(deviceConnection).ConfigureAwait(false);
            int retryCount = 60000;

            while (!success && stopwatch.ElapsedMilliseconds < retryCount)
            {
                await Task.Delay(500).ConfigureAwait(false);
                success = await this.RequestDeviceResetAsync(deviceConnection).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Sends one read/write-multiple-registers request that writes the fixed value to register
        /// 0x803F and reads the same register back in the same transaction. Success means a
        /// read/write response with no error information and a read value of 0. An error response
        /// or a non-zero read returns false and leads to a retry.
        /// </summary>
        private async Task<bool> RequestDeviceResetAsync(IDeviceConnection<ModbusTransactionRequest, ModbusTransactionResponse> deviceConnection)
        {
            var resetRequest = new ModbusReadWriteRegistersRequest(
                readStartAddress: 0x803F,
                readQuantity: 1,
                writeStartAddress: 0x803F,
                writeRegisterValues: new ushort[] { 0xA4CD });

            // No cancellation token is passed, so each attempt waits as long as the connection's
            // own request handling allows.
            var response = await deviceConnection.CommunicationRequestAsync(resetRequest, CancellationToken.None).ConfigureAwait(false);

            // The type pattern returns false instead of throwing when the reply is some other
            // response type.
            return response is ModbusReadWriteRegistersResponse readWriteResponse && readWriteResponse.ErrorInformation == null && readWriteResponse.ReadRegisterValues[0] == 0;
        }

        /// <summary>
        /// Writes the saved value to the lock register, then reads it back and reports whether the
        /// device now holds it. The write response is not inspected, so an error there shows only
        /// as a mismatch on read-back.
        /// </summary>
        private async Task<bool> TryWriteLockValueAsync(IDeviceConnection<ModbusTransactionRequest, ModbusTransactionResponse> deviceConnection, ushort lockValueBeforeReset, CancellationToken cancellationToken)
        {
            var writeLockRequest = new ModbusWriteMultipleRegistersRequest(LockRegisterAddress, new[] { lockValueBeforeReset });
            await deviceConnection.CommunicationRequestAsync(writeLockRequest, cancellationToken).ConfigureAwait(false);

            var lockValueAfterReset = await this.ReadLockValueAsync(deviceConnection, cancellationToken).ConfigureAwait(false);
            return lockValueAfterReset == lockValueBeforeReset;
        }

        private void UpdateNetworkDataInterface()
        {
            // Notifies subscribers that address parameters changed. It is called after the reset
            // request, and only when requiresUpdateOfNetworkData is true.
            this._gwtEventAggregator.OnAddressParametersChanged();
        }

        /// <summary>
        /// A single read of the lock register with no retry. A reply of another type throws
        /// InvalidCastException to the caller.
        /// </summary>
        private async Task<ushort> ReadLockValueAsync(IDeviceConnection<ModbusTransactionRequest, ModbusTransactionResponse> deviceConnection, CancellationToken cancellationToken)
        {
            var readLockRequest = new ModbusReadHoldingRegistersRequest(LockRegisterAddress, 1);
            var readLockResponse = (ModbusReadHoldingRegistersResponse)await deviceConnection.CommunicationRequestAsync(readLockRequest, cancellationToken).ConfigureAwait(false);
            return readLockResponse.RegisterValues[0];
        }

        /// <summary>
        /// Picks the word for the chosen option, writes it to register 0x8040, re-reads both
        /// configuration hashes and reloads the groups they report, then soft-resets the device. An
        /// unknown option throws ArgumentOutOfRangeException before anything is sent.
        /// </summary>
        private async Task<IEnumerable<string>> RestoreFactoryDefaultsLockedAsync(IDeviceConnection<ModbusTransactionRequest, ModbusTransactionResponse> deviceConnection, RestoreFactoryDefaultsOptions options)
        {
            const ushort OpcAccessLockRegister = 0x8040;
            const ushort Opc1MagicWord = 0x43A9;
            const ushort Opc2MagicWord = 0x5759;
            const ushort Opc3MagicWord = 0x373E;

            ushort magicWord;

            // Maps each of the three options to its fixed word. The values are used as they stand.
            switch (options)
            {
                case RestoreFactoryDefaultsOptions.AllSettingsExceptNetwork:
                    magicWord = Opc1MagicWord;
                    break;
                case RestoreFactoryDefaultsOptions.NetworkSettings:
                    magicWord = Opc2MagicWord;
                    break;
                case RestoreFactoryDefaultsOptions.AllSettings:
                    magicWord = Opc3MagicWord;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            var restoreFactorySettingsRequest = new ModbusWriteMultipleRegistersRequest(OpcAccessLockRegister, new[] { magicWord });
            // The cast checks that the reply is a write-multiple response and throws
            // InvalidCastException otherwise. Its error information is not examined, so an error
            // reply still continues to the refresh.
            var response = (ModbusWriteMultipleRegistersResponse)await deviceConnection.CommunicationRequestAsync(restoreFactorySettingsRequest, CancellationToken.None).ConfigureAwait(false);

            // Both hash IDs are in the hashed lists, so this reads them and reloads whichever
            // groups they report, before the reset. Its result is what the method returns.
            var changedOnlineParameters = await this.RefreshOnlineDatasetFromDeviceLockedAsync(deviceConnection, new[] { nameof(OnlineDataset.GatewayConfigHashValue), nameof(OnlineDataset.StationConfigHashValue) }).ConfigureAwait(false);

            // Only AllSettingsExceptNetwork skips the address-changed event. NetworkSettings and
            // AllSettings raise it during the reset.
            if (options == RestoreFactoryDefaultsOptions.AllSettingsExceptNetwork)
            {
                await this.PerformSoftResetAsync(deviceConnection, false, CancellationToken.None).ConfigureAwait(false);
            }
            else
            {
                await this.PerformSoftResetAsync(deviceConnection, true, CancellationToken.None).ConfigureAwait(false);
            }

            // Reset outcomes are not part of the result. Only the changes from the pre-reset
            // refresh are returned.
            return changedOnlineParameters;
        }
    }
}
