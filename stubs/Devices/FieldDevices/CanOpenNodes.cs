// Device stand-in: CANopen nodes behind a Modbus device (a gateway on the In-Rail-Bus), reached by
// Modbus "encapsulated interface transport" with MEI type 0x0D. Each node keeps an object
// dictionary (index, subindex -> bytes, most significant byte first as the SDO frames carry them).
// Frame: protocol control (bit 0 set: download, bit 1 set: an encoded-data byte follows), 0,
// [encoded data], node id, index (2), subindex, start address (2), length (2), [data]. The answer
// repeats the request; an upload appends the object's bytes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace FieldDevices
{
    public class CanOpenNodes
    {
        /// <summary>Object dictionaries by node id; key = index &lt;&lt; 8 | subindex.</summary>
        public Dictionary<byte, Dictionary<int, byte[]>> Nodes { get; } = new Dictionary<byte, Dictionary<int, byte[]>>();

        /// <summary>
        /// Lock registers (key = index &lt;&lt; 8 | subindex): while one holds a non-zero owner id, a
        /// download of another non-zero id leaves it as it is, so the writer reads back the owner.
        /// </summary>
        public HashSet<int> LockRegisters { get; } = new HashSet<int>();

        /// <summary>The downloads in the order received: node id, index, subindex, data.</summary>
        public List<Tuple<byte, ushort, byte, byte[]>> Downloads { get; } = new List<Tuple<byte, ushort, byte, byte[]>>();

        public Dictionary<int, byte[]> Node(byte nodeId)
        {
            if (!Nodes.TryGetValue(nodeId, out var node))
                Nodes[nodeId] = node = new Dictionary<int, byte[]>();
            return node;
        }

        /// <summary>Answers the MEI data of one request, or null when the node or object does not exist.</summary>
        public byte[] Process(byte[] request)
        {
            lock (this)
            {
                var download = (request[0] & 0x01) != 0;
                var offset = (request[0] & 0x02) != 0 ? 3 : 2;
                var nodeId = request[offset];
                var index = (ushort)(request[offset + 1] << 8 | request[offset + 2]);
                var subIndex = request[offset + 3];
                var headerLength = offset + 8;
                if (!Nodes.TryGetValue(nodeId, out var node))
                    return null;
                var key = index << 8 | subIndex;
                if (download)
                {
                    var data = request.Skip(headerLength).ToArray();
                    var held = LockRegisters.Contains(key) && node.TryGetValue(key, out var owner) && owner.Any(b => b != 0);
                    if (!held || data.All(b => b == 0))
                        node[key] = data;
                    Downloads.Add(Tuple.Create(nodeId, index, subIndex, data));
                    return request;
                }
                if (!node.TryGetValue(key, out var value))
                    return null;
                return request.Take(headerLength).Concat(value).ToArray();
            }
        }
    }
}
