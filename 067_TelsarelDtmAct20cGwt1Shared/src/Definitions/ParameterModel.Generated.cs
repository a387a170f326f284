// The plainest working form of the gateway's generated parameter model, written for the build
// because the generated original is not in the first commit. It defines only the parameters the
// hand-written code of 064/066/067 reads or writes, each typed from how that code uses it.
namespace Telsarel.Dtm.Act20cGwt1.Shared.Definitions
{
    using System.Collections.Generic;
    using System.Linq;
    using Telsarel.Dtm.Act20cGwt1.Shared.Resources;
    using Telsarel.Dtm.Act20cGwt1.Shared.Definitions.Enumerations;
    using Telsarel.Dtm.Common.BusinessLogic.Model;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("T4", "x")]
    public static class ParameterModel
    {
        /// <summary>
        /// Builds a new set of definitions on every call, so callers never share instances.
        /// </summary>
        public static IEnumerable<ParameterDefinition> CreateParameters()
        {
            var parameters = new List<ParameterDefinition>
            {
                // Identification: read from the device, not written.
                Text("DeviceTag", GeneratedResources.DeviceTag_Label, GeneratedResources.DeviceTag_Description, true),
                Text("HardwareVersion", GeneratedResources.HardwareVersion_Label, GeneratedResources.HardwareVersion_Description, false),
                Text("SoftwareVersion", GeneratedResources.SoftwareVersion_Label, GeneratedResources.SoftwareVersion_Description, false),
                Text("SerialNumber", GeneratedResources.SerialNumber_Label, GeneratedResources.SerialNumber_Description, false),
                new ValueParameterDefinition<string>
                {
                    Id = "OrderNumber",
                    Label = GeneratedResources.OrderNumber_Label,
                    Description = GeneratedResources.OrderNumber_Description,
                    Unit = "",
                    Editable = false,
                    Readable = false,
                    Writable = false,
                    IsAvailableOffline = true,
                    IsDynamic = false,
                    DefaultValue = ""
                },
                Text("EthernetMACAddress", GeneratedResources.EthernetMACAddress_Label, GeneratedResources.EthernetMACAddress_Description, false),
                Status<uint>("DeviceOperationTime", GeneratedResources.DeviceOperationTime_Label, GeneratedResources.DeviceOperationTime_Description),

                // Network settings.
                Enumeration("IPv4AddressAssignmentMode", GeneratedResources.IPv4AddressAssignmentMode_Label, GeneratedResources.IPv4AddressAssignmentMode_Description, EnumerationEntries.IPv4AddressAssignmentModes, 0),
                Text("IPv4Address", GeneratedResources.IPv4Address_Label, GeneratedResources.IPv4Address_Description, true, "192.168.0.1"),
                Text("IPv4SubnetMask", GeneratedResources.IPv4SubnetMask_Label, GeneratedResources.IPv4SubnetMask_Description, true, "255.255.255.0"),
                Text("IPv4DefaultGateway", GeneratedResources.IPv4DefaultGateway_Label, GeneratedResources.IPv4DefaultGateway_Description, true, "0.0.0.0"),
                new ValueParameterDefinition<uint>
                {
                    Id = "TCPPort",
                    Label = GeneratedResources.TCPPort_Label,
                    Description = GeneratedResources.TCPPort_Description,
                    Unit = "",
                    Editable = true,
                    Readable = true,
                    Writable = true,
                    IsAvailableOffline = true,
                    IsDynamic = false,
                    DefaultValue = 502
                },
                Status<string>("ActiveIPv4Address", GeneratedResources.ActiveIPv4Address_Label, GeneratedResources.ActiveIPv4Address_Description, "0.0.0.0"),
                Status<string>("ActiveIPv4SubnetMask", GeneratedResources.ActiveIPv4SubnetMask_Label, GeneratedResources.ActiveIPv4SubnetMask_Description, "0.0.0.0"),
                Status<string>("ActiveIPv4DefaultGateway", GeneratedResources.ActiveIPv4DefaultGateway_Label, GeneratedResources.ActiveIPv4DefaultGateway_Description, "0.0.0.0"),
                Enumeration("ModbusProcessValueDataFormat", GeneratedResources.ModbusProcessValueDataFormat_Label, GeneratedResources.ModbusProcessValueDataFormat_Description, EnumerationEntries.ProcessValueDataFormats, 0),

                // Hash values, status words and the device lock.
                Status<uint>("GatewayConfigHashValue", GeneratedResources.GatewayConfigHashValue_Label, GeneratedResources.GatewayConfigHashValue_Description),
                Status<uint>("StationConfigHashValue", null, null),
                Status<int>("NE107DeviceStatusGateway", GeneratedResources.NE107DeviceStatusGateway_Label, GeneratedResources.NE107DeviceStatusGateway_Description),
                Status<int>("NE107StationStatus", GeneratedResources.NE107StationStatus_Label, GeneratedResources.NE107StationStatus_Description),
                Status<int>("PowerStatusLEDStatus", GeneratedResources.PowerStatusLEDStatus_Label, GeneratedResources.PowerStatusLEDStatus_Description),
                Status<int>("StationStatusLEDStatus", GeneratedResources.StationStatusLEDStatus_Label, GeneratedResources.StationStatusLEDStatus_Description),
                Status<uint>("LockDevice", GeneratedResources.LockDevice_Label, GeneratedResources.LockDevice_Description),
            };

            // NE107 setups (editable) and status words (read), 01 to 08.
            foreach (var name in new[] { "01NewCCDevice", "02MissingCCDevice", "03InvalidCCDevice", "04DuplicateCCDeviceAddress", "05GatewayFault", "06NoLinkAtRemoteBus", "07SyncInProgress", "08LocalBusCommDisturbed" })
            {
                parameters.Add(Enumeration("NE107PrimDiagSetup" + name, GeneratedResources.ResourceManager.GetString("NE107PrimDiagSetup" + name + "_Label"),
                    GeneratedResources.ResourceManager.GetString("NE107PrimDiagSetup" + name + "_Description"), EnumerationEntries.NE107PrimDiagSetup, 1));
                parameters.Add(Status<int>("NE107PrimDiagStatus" + name, GeneratedResources.ResourceManager.GetString("NE107PrimDiagStatus" + name + "_Label"),
                    GeneratedResources.ResourceManager.GetString("NE107PrimDiagStatus" + name + "_Description")));
            }

            // Station configuration: reference list (configured) and live list (present) per module slot 01 to 32.
            for (var i = 1; i <= 32; i++)
            {
                var postfix = i.ToString("D2");
                parameters.Add(Status<int>("CCDeviceNE107DeviceStatus" + postfix, null, null));
                foreach (var list in new[] { "ReferenceList", "LiveList" })
                {
                    foreach (var item in new[] { "VendorId", "ProductCode", "RevisionNumber", "SerialNumber", "ConfigHash" })
                    {
                        parameters.Add(Status<uint>(list + item + postfix, null, null));
                    }
                }

                for (var s = 1; s <= 4; s++)
                {
                    parameters.Add(Status<string>("ReferenceListIdString" + s + "Device" + postfix, null, null, ""));
                }
            }

            return parameters;
        }

        private static ValueParameterDefinition<string> Text(string id, string label, string description, bool writable, string defaultValue = "")
        {
            return new ValueParameterDefinition<string>
            {
                Id = id,
                Label = label,
                Description = description,
                Unit = "",
                Editable = writable,
                Readable = true,
                Writable = writable,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = defaultValue
            };
        }

        private static ValueParameterDefinition<T> Status<T>(string id, string label, string description, T defaultValue = default(T))
        {
            return new ValueParameterDefinition<T>
            {
                Id = id,
                Label = label,
                Description = description,
                Unit = "",
                Editable = false,
                Readable = true,
                Writable = false,
                IsAvailableOffline = true,
                IsDynamic = true,
                DefaultValue = defaultValue
            };
        }

        private static EnumParameterDefinition Enumeration(string id, string label, string description, IEnumerable<SydaRio.DtmManager.Parameter.Types.Core.EnumerationEntry> entries, int defaultValue)
        {
            return new EnumParameterDefinition
            {
                Id = id,
                Label = label,
                Description = description,
                Unit = "",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = entries.Single(entry => entry.Value == defaultValue),
                EnumEntries = entries
            };
        }
    }
}
