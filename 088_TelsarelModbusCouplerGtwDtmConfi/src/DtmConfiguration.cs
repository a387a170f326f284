/*
 * Registers a device type configuration under a fixed key and, for a Modbus TCP bus, reports the
 * device identity values it supports. The constructor gives the base class a new data object, and
 * GetDeviceIdentInfo picks one of two identity records by the type configuration name, returning
 * null for anything else.
 */
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.Modbus;
using Fdt.Modbus;
using System;
using Telsarel.Core.DataAccess.DataModel;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Implementations;
using Telsarel.ModbusCouplerGtw.Dtm.DataAccess;

namespace Telsarel.ModbusCouplerGtw.Dtm.Configuration
{
    [DtmConfiguration("Telsarel\\UR20MODTCP")]
    public class DtmConfiguration : CoreDtmConfiguration
    {
        /// <summary>
        /// Each instance gets its own new ModbusCouplerGtwData, handed straight to the base
        /// constructor.
        /// </summary>
        public DtmConfiguration() : base(new ModbusCouplerGtwData())
        {
        }

        public override DeviceIdentInfo GetDeviceIdentInfo(CoreDeviceIdentInfo d, string typeConfigName)
        {
            // The switch value itself is never matched. Each case is a discard pattern whose when
            // clause tests both the bus ID and the name, so the first case whose guard holds
            // decides the result.
            switch (d.BusCategoryId)
            {
                // Both conditions must hold. The name test is an exact, case-sensitive string
                // comparison, so "UR20-FBC-MOD-TCP-V2" does not fall into this case.
                case var _ when d.BusCategoryId == ModbusTCPInfo.ProtocolId && typeConfigName == "UR20-FBC-MOD-TCP":
                    // The software revision is given as a list holding one pattern, V02.*, rather
                    // than as a fixed string.
                    return new DeviceIdentInfo<ModbusDeviceIdentInfo>(DeviceSupportLevel.SetStateParameter,
                        new ModbusDeviceIdentInfo()
                        {
                            ManufacturerId = new DeviceIdentValue<string>("Telsarel"),
                            SoftwareRevision = new DeviceIdentValue<string>(new FdtList<RegularExpression>(new RegularExpression("V02.*"))),
                            BusProtocol = new DeviceIdentValue<Guid?>(ModbusTCPInfo.ProtocolId),
                            DeviceTypeCode = new DeviceIdentValue<string>("1334930000"), // unique
                            ProductName = new DeviceIdentValue<string>("WI-UR20-FBC"),
                            ModelName = new DeviceIdentValue<string>("UR20-FBC-MOD-TCP"),
                            VendorUrl = new DeviceIdentValue<string>("www.telsarel.com"),
                            UserApplicationName = new DeviceIdentValue<string>("0008210|0007674")
                        });

                // Builds the same record as above, except for the device type code and the model
                // name.
                case var _ when d.BusCategoryId == ModbusTCPInfo.ProtocolId && typeConfigName == "UR20-FBC-MOD-TCP-V2":
                    return new DeviceIdentInfo<ModbusDeviceIdentInfo>(DeviceSupportLevel.SetStateParameter,
                        new ModbusDeviceIdentInfo()
                        {
                            ManufacturerId = new DeviceIdentValue<string>("Telsarel"),
                            SoftwareRevision = new DeviceIdentValue<string>(new FdtList<RegularExpression>(new RegularExpression("V02.*"))),
                            BusProtocol = new DeviceIdentValue<Guid?>(ModbusTCPInfo.ProtocolId),
                            DeviceTypeCode = new DeviceIdentValue<string>("2476450000"), // unique
                            ProductName = new DeviceIdentValue<string>("WI-UR20-FBC"),
                            ModelName = new DeviceIdentValue<string>("UR20-FBC-MOD-TCP-V2"),
                            VendorUrl = new DeviceIdentValue<string>("www.telsarel.com"),
                            UserApplicationName = new DeviceIdentValue<string>("0008210|0007674")
                        });
            }


            // Reached for any other bus category or type configuration name, including a null
            // name.
            return null;
        }
    }
}
