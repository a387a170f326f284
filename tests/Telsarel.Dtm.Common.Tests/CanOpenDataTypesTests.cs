/*
 * Checks that CANopen SDO requests, responses and device scan info keep their fields when written
 * with DataContractSerializer and read back.
 */
using System.IO;
using System.Runtime.Serialization;
using Cynorix.Dtm.Network;
using Telsarel.CANopen.DataTypes;
using Telsarel.CANopen.DataTypes.Communication;
using Telsarel.CANopen.DataTypes.Dtm;
using Telsarel.CANopen.DataTypes.Dtm.Network;
using Xunit;

namespace Telsarel.Dtm.Common.Tests
{
    public class CanOpenDataTypesTests
    {
        /// <summary>
        /// The serializer is built for the declared type T, so the object is written and read as T.
        /// </summary>
        private static T RoundTrip<T>(T value)
        {
            var serializer = new DataContractSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                // Rewinds the stream to the start; otherwise ReadObject would start at the end of
                // what was just written.
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        [Fact]
        public void SdoMessagesAndScanInfoRoundTrip()
        {
            var upload = RoundTrip(new CanOpenSdoUploadRequest(0x2000, 3, 4));
            var response = RoundTrip(new CanOpenSdoUploadResponse(new byte[] { 1, 2 }, System.Guid.NewGuid()));
            var scan = RoundTrip(new CanOpenDeviceScanInfo(new CanOpenDeviceAddress(5), "ACT20C", "1.0", "2.1"));

            Assert.Equal((ushort)0x2000, upload.Index);
            Assert.Equal((byte)3, upload.SubIndex);
            Assert.Equal((byte)4, upload.Length);
            Assert.Equal(new byte[] { 1, 2 }, response.SdoData);
            // The protocol ID is not given to the constructor, yet it still comes back as the
            // CANopen protocol GUID.
            Assert.Equal(CanOpenInfo.ProtocolGuid, scan.ProtocolId);
            Assert.Equal("ACT20C", scan.DeviceTypeId.Value);
            // Address 5 is printed with two digits, "05".
            Assert.Equal("05", ((DeviceAddress<CanOpenDeviceAddress>)scan.Address).ToString());
        }
    }
}
