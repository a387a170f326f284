// Device stand-in: the serial side of a CBX adapter cable. The bytes of a CBX transaction go out on a serial port
// (for example the firmware target's /dev/ttyUSB<n>; on Mono with libptyline.so preloaded) and what the device
// sends back until the line goes quiet is the answer, as the adapter reads a reply of unknown length. Input left
// from an earlier reply is dropped before each write.
using System;
using System.Collections.Generic;
using System.IO.Ports;

namespace FieldDevices
{
    public sealed class CbxSerialLine : IDisposable
    {
        private const int FirstByteMs = 300, QuietMs = 20;
        private readonly SerialPort _port;

        public CbxSerialLine(string portName)
        {
            _port = new SerialPort(portName, 115200);
            _port.Open();
        }

        /// <summary>Writes the request and returns the device's reply (empty when it answers nothing).</summary>
        public byte[] Answer(byte[] request)
        {
            lock (_port)
            {
                _port.DiscardInBuffer();
                _port.Write(request, 0, request.Length);
                var answer = new List<byte>();
                _port.ReadTimeout = FirstByteMs;
                try
                {
                    while (true)
                    {
                        answer.Add((byte)_port.ReadByte());
                        _port.ReadTimeout = QuietMs;
                    }
                }
                catch (TimeoutException)
                {
                    return answer.ToArray();
                }
            }
        }

        public void Dispose() => _port.Dispose();
    }
}
