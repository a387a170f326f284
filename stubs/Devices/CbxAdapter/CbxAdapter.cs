// Device stand-in: a CBX200 adapter cable on a serial line with one Modbus RTU device behind it. The adapter passes
// the bytes the DTM writes to the device; the device takes a frame as complete when the line stays quiet for a few
// milliseconds (the RTU gap), and answers a frame for its unit address with a correct CRC. Other frames get no answer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Devices.FirmwareTarget;
using FieldDevices;
using Modbus.Utility;

namespace Devices.CbxAdapter
{
    public sealed class CbxAdapter : IDisposable
    {
        private const int FrameGapMs = 5;
        private readonly PtyLine _line = new PtyLine();
        private readonly Thread _thread;
        private volatile bool _stopped;

        public CbxAdapter(ModbusRegisterDevice device)
        {
            Device = device;
            _thread = new Thread(Serve) { IsBackground = true, Name = "CBX adapter" };
            _thread.Start();
        }

        /// <summary>The port a program opens, e.g. /dev/ttyUSB0.</summary>
        public string PortName => _line.PortName;

        public ModbusRegisterDevice Device { get; }

        /// <summary>The frames that reached the line, in order.</summary>
        public List<byte[]> Frames { get; } = new List<byte[]>();

        private void Serve()
        {
            while (!_stopped)
            {
                var first = _line.ReadByte(100);
                if (first < 0)
                    continue;
                var frame = new List<byte> { (byte)first };
                for (var next = _line.ReadByte(FrameGapMs); next >= 0; next = _line.ReadByte(FrameGapMs))
                    frame.Add((byte)next);
                lock (Frames)
                    Frames.Add(frame.ToArray());
                var answer = Answer(frame.ToArray());
                if (answer != null)
                    _line.Write(answer);
            }
        }

        /// <summary>The device's RTU answer, or null when the frame is not for it or its CRC is wrong.</summary>
        private byte[] Answer(byte[] frame)
        {
            if (frame.Length < 4 || frame[0] != Device.UnitAddress)
                return null;
            var body = frame.Take(frame.Length - 2).ToArray();
            if (!ModbusUtility.CalculateCrc(body).SequenceEqual(frame.Skip(frame.Length - 2)))
                return null;
            var answer = new[] { Device.UnitAddress }.Concat(Device.Process(body.Skip(1).ToArray())).ToArray();
            return answer.Concat(ModbusUtility.CalculateCrc(answer)).ToArray();
        }

        public void Dispose()
        {
            _stopped = true;
            _thread.Join();
            _line.Dispose();
        }
    }
}
