// Device stand-in: a Modbus TCP server on 127.0.0.1 in front of a Modbus register device. Each
// request (MBAP header and PDU) is answered with the same transaction id and unit id.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace FieldDevices
{
    public class ModbusTcpSlave : IDisposable
    {
        private readonly TcpListener _listener;
        private readonly ModbusRegisterDevice _device;
        private readonly List<TcpClient> _clients = new List<TcpClient>();

        /// <summary>Listens on 127.0.0.1 at the given port (0: any free port, see <see cref="Port"/>).</summary>
        public ModbusTcpSlave(ModbusRegisterDevice device, int port = 0)
        {
            _device = device;
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            Task.Run(AcceptLoop);
        }

        public int Port { get; }

        private async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await _listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return; // listener stopped
                }
                lock (_clients)
                    _clients.Add(client);
                _ = Task.Run(() => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                var stream = client.GetStream();
                while (true)
                {
                    var header = ReadExactly(stream, 7);
                    if (header == null)
                        return;
                    var length = header[4] << 8 | header[5];
                    var pdu = ReadExactly(stream, length - 1);
                    if (pdu == null || header[6] != _device.UnitAddress)
                        continue;

                    var answer = _device.Process(pdu);
                    // The protocol identifier in the reply is always 0, and the one in the request
                    // is never checked; the Modbus TCP specification has the server copy it from
                    // the request.
                    var frame = new List<byte> { header[0], header[1], 0, 0, (byte)((answer.Length + 1) >> 8), (byte)(answer.Length + 1), header[6] };
                    frame.AddRange(answer);
                    stream.Write(frame.ToArray(), 0, frame.Count);
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            var read = 0;
            while (read < count)
            {
                var n = stream.Read(buffer, read, count - read);
                if (n == 0)
                    return null;
                read += n;
            }
            return buffer;
        }

        public void Dispose()
        {
            _listener.Stop();
            lock (_clients)
                _clients.ForEach(c => c.Close());
        }
    }
}
