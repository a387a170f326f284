/*
 * Checks that DNP3 transaction, connect and scan types keep their values across a
 * DataContractSerializer round trip. Where a member holds a derived type, that type is passed as
 * known. It also checks that verification rejects a transaction without an id or with an empty
 * reference.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using Cynorix.Communication.Dnp3;
using Cynorix.Dnp3;
using Cynorix.Dtm;
using Cynorix.Dtm.Dnp3;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.Network.Dnp3;
using Fdt;
using Xunit;

namespace Cynorix.Dnp3.Tests
{
    public class Dnp3DatatypeTests
    {
        /// <summary>
        /// Writes and reads back through one serializer; knownTypes lists derived types held in
        /// base-typed members, such as Dnp3AnalogPointRange in PointRanges.
        /// </summary>
        static T RoundTrip<T>(T value, params Type[] knownTypes)
        {
            var serializer = new DataContractSerializer(typeof(T), knownTypes);
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        [Fact]
        public void TransactionRequestAndResponseRoundTrip()
        {
            var request = new Dnp3ReadPointsRequest("read-1") { ReturnFlags = true, PointRanges = new FdtList<Dnp3PointRange>() };
            // The range is the analog subtype, so its AnalogType is only restored if that subtype
            // is a known type.
            request.PointRanges.Add(new Dnp3AnalogPointRange { RangeStart = 3, RangeEnd = 9, PointType = Dnp3PointType.AnalogIn, AnalogType = Dnp3AnalogType.Float });
            var reference = Guid.NewGuid();
            var response = new Dnp3ReadPointsResponse(reference) { ResponseStatus = Dnp3ResponseStatus.Success, PointValues = new FdtList<Dnp3PointValue>() };
            response.PointValues.Add(new Dnp3PointValue { PointType = Dnp3PointType.AnalogIn, PointIndex = 3, PointValue = new Dnp3FloatValue { Value = 1.5f }, PointFlag = Dnp3PointFlag.Online });

            var request2 = RoundTrip(request, typeof(Dnp3AnalogPointRange));
            // No known types are passed here, yet the float value inside the point comes back with
            // its type.
            var response2 = RoundTrip(response);

            Assert.Equal("read-1", request2.Id);
            Assert.True(request2.ReturnFlags);
            var range = Assert.IsType<Dnp3AnalogPointRange>(Assert.Single(request2.PointRanges));
            Assert.Equal(9, range.RangeEnd);
            Assert.Equal(Dnp3AnalogType.Float, range.AnalogType);
            Assert.Equal(reference, response2.CommunicationReference);
            var point = Assert.Single(response2.PointValues);
            // The restored value reports Float as its data type and returns the boxed 1.5f from
            // GetObject.
            Assert.Equal(Dnp3DataType.Float, point.PointValue.DataType);
            Assert.Equal(1.5f, point.PointValue.GetObject());
            Assert.Equal(Dnp3PointFlag.Online, point.PointFlag);
        }

        [Fact]
        public void ConnectRequestKeepsItsProtocolIdAndAddress()
        {
            var address = new Dnp3DeviceIPAddress { AddressingModeSelection = AddressingModeSelection.Dnp3Ip, TargetAddress = 10, IPAddressOrHostName = "127.0.0.1", Port = 20000 };
            // Built with the TCP protocol id, a fresh system tag and the IP address.
            var request = new Dnp3ConnectRequest(Dnp3TcpConstants.ProtocolId, Guid.NewGuid(), address);

            var back = RoundTrip(request, typeof(Dnp3DeviceIPAddress));

            // The protocol id from Dnp3TcpConstants survives as this exact Guid.
            Assert.Equal(new Guid("10F69252-79D8-4B9C-A0EA-3A92CE739C8D"), back.ProtocolId);
            Assert.Equal(request.DtmSystemTag, back.DtmSystemTag);
            var ip = Assert.IsType<Dnp3DeviceIPAddress>(back.Address);
            Assert.Equal(AddressingModeSelection.Dnp3Ip, ip.AddressingModeSelection);
            Assert.Equal(10, ip.TargetAddress);
            Assert.Equal("127.0.0.1", ip.IPAddressOrHostName);
            Assert.Equal(20000, ip.Port);
            // The fully filled request passes verification without throwing.
            back.Verify();
        }

        [Fact]
        public void ScanInfoRoundTripsAndReportsItsValues()
        {
            var address = new Dnp3DeviceSerialAddress { AddressingModeSelection = AddressingModeSelection.Dnp3Serial, TargetAddress = 4 };
            // Nine values: address, then maker, type, hardware and software revision, serial
            // number and three protocol-specific values.
            var scan = new Dnp3DeviceScanInfo(address, "maker", "type", "HW 2", "SW 7", "sn-1", "hall", "code", "name");

            // DeviceScanInfo wraps the round-tripped scan info and exposes it as labelled
            // properties.
            var info = new DeviceScanInfo<Dnp3DeviceScanInfo>(RoundTrip(scan, typeof(Dnp3DeviceSerialAddress)));

            Assert.Equal(Dnp3Constants.ProtocolId, info.ProtocolId);
            // The label comes from Dnp3Constants and reads "Hardware Revision".
            Assert.Equal(Dnp3Constants.HardwareRevisionLabel, info.HardwareRevision.Label);
            Assert.Equal("Hardware Revision", info.HardwareRevision.Label);
            Assert.Equal("HW 2", info.HardwareRevision.Value);
            Assert.Equal("Software Revision", info.SoftwareRevision.Label);
            Assert.Equal("SW 7", info.SoftwareRevision.Value);
            // The last three constructor values appear as the protocol-specific properties, in
            // order.
            Assert.Equal(new[] { "hall", "code", "name" }, info.ProtocolSpecificProperties.ConvertAll(v => v.Value));
            // The address comes back wrapped in DeviceAddress, with the serial target address 4
            // reachable inside it.
            var wrapped = Assert.IsType<DeviceAddress<Dnp3DeviceAddress>>(info.Address);
            Assert.Equal(4, wrapped.ProtocolSpecificDeviceAddress.TargetAddress);
        }

        [Fact]
        public void TransactionWithoutIdOrReferenceFailsVerification()
        {
            // An id makes a request valid; a null id or a response with Guid.Empty as reference
            // throws VerifyException.
            new Dnp3ColdRestartRequest("restart-1").Verify();
            Assert.Throws<VerifyException>(() => new Dnp3ColdRestartRequest(null).Verify());
            Assert.Throws<VerifyException>(() => new Dnp3ColdRestartResponse(Guid.Empty).Verify());
        }
    }
}
