/*
 * Checks how the TorteVo device model handles function pages, a reset to factory defaults and the
 * comparison of uploaded data with the device. Each test builds a register device, goes online
 * through TorteVoHost and then drives the model as a page would. When a test passes a handler,
 * function-70 requests go to that handler, which records or refuses them, while other register
 * traffic reaches the simulated device. The test can then see what was sent and how the answer
 * became a response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cynorix.Dtm;
using SydaRio.DtmManager.DtmUiMessages;
using Telsarel.Dtm.TorteVo.Shared.Messages;
using Xunit;

namespace Telsarel.Dtm.PriveLorTorteVo.Tests
{
    public class TorteVoFunctionTests
    {
        [Fact]
        public void CalibrationSendsTheCalibrateFunctionForThePoint()
        {
            var received = new List<byte[]>();
            // The answer echoes the sub-function and point bytes after function code 70 and then
            // adds 5. The list keeps every PDU that reached the handler, so Single proves exactly
            // one was sent.
            var host = new TorteVoHost(TorteVoHost.NewDevice(), pdu => { received.Add(pdu); return new byte[] { 70, pdu[1], pdu[2], 5 }; });
            host.GoOnline();

            // As the calibration page sends it: function 70, sub-function 0x13 (calibrate), point 19 (150 mV).
            var response = host.Request(12, new TorteVoSpecificFunctionRequest(Guid.NewGuid()) { Data = new byte[] { 0x46, 0x13, 19 } });

            Assert.IsType<TorteVoSpecificFunctionResponse>(response);
            Assert.Equal(new byte[] { 0x46, 0x13, 19 }, received.Single());
        }

        [Fact]
        public void CalibrationRefusedByTheDeviceIsReportedAsError()
        {
            // The device answers function 70 with exception code 1 (illegal function).
            var host = new TorteVoHost(TorteVoHost.NewDevice(), pdu => new byte[] { 70 | 0x80, 1 });
            host.GoOnline();

            var response = host.Request(12, new TorteVoSpecificFunctionRequest(Guid.NewGuid()) { Data = new byte[] { 0x46, 0x13, 19 } });

            // Setting the high bit of the function code (70 | 0x80 = 0xC6) marks a Modbus
            // exception reply, which must come back as ErrorResponse rather than the
            // specific-function response.
            Assert.IsType<ErrorResponse>(response);
        }

        [Fact]
        public void ResetWritesTheFactoryCalibrationIntoTheCalibration()
        {
            var device = TorteVoHost.NewDevice();
            // Each calibration is a 32-bit pair, high word first. For example, 750123 becomes 11
            // in register 27 and 0x722B in register 28. After the reset, registers 58–59 must read
            // the same pair.
            TorteVoHost.SetUInt32(device.HoldingRegisters, 27, 750123); // factory calibration, 750 ohm range
            TorteVoHost.SetUInt32(device.HoldingRegisters, 58, 749000); // present calibration, 750 ohm range
            var host = new TorteVoHost(device);
            host.GoOnline();

            var response = host.Request(1, new ResetFactoryDefaultsRequest(Guid.NewGuid()));

            Assert.IsType<ResetFactoryDefaultsResponse>(response);
            Assert.Equal(750123u, TorteVoHost.GetUInt32(device.HoldingRegisters, 58));
        }

        [Fact]
        public void CompareListsTheParametersThatDifferFromTheDevice()
        {
            var device = TorteVoHost.NewDevice();
            var host = new TorteVoHost(device);
            host.GoOnline();
            host.Upload();

            // The first comparison runs right after the upload and must find nothing. Any
            // difference in the second comparison can then only come from the register change
            // below.
            var same = host.Model.Comparison.EndDeviceDataCompare(host.Model.Comparison.BeginDeviceDataCompare(null, null, null));
            // The trip delay is in the high byte of register 15, so 3 << 8 = 768 with the low byte
            // left at 0.
            device.HoldingRegisters[15] = 3 << 8; // alarm 2 trip delay changed on the device
            var changed = host.Model.Comparison.EndDeviceDataCompare(host.Model.Comparison.BeginDeviceDataCompare(null, null, null));

            Assert.False(same.IsDifferent);
            Assert.True(changed.IsDifferent);
            var detail = Assert.Single(changed.Details, d => d.Label.EndsWith("Alarm2 Trip Delay"));
            // The instance data still holds the uploaded 0 s, while the device now reads 3 s. Both
            // are compared after trimming surrounding blanks.
            Assert.Equal(("0 s", "3 s"), (detail.ValueInInstanceDataSet.Trim(), detail.ValueInReference.Trim()));
        }
    }
}
