using System.Collections.Generic;
using System.Linq;
using Telsarel.Dtm.Act20cGwt1.BusinessLogic.FirmwareUpdate.Image;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.FirmwareUpdate.Protocol
{
    /// <summary>
    /// Xmodem 1K firmware update
    /// </summary>
    internal class XModem1K : IProtocol
    {
        /// <summary>The end of transmission</summary>
        public const byte Eot = 4;

        /// <summary>The acknowledge</summary>
        internal const byte Ack = 6;

        /// <summary>The maximum retransmission</summary>
        internal const ushort MaxRetrans = 25;

        /// <summary>The polynominal</summary>
        private const ushort Polynom = 4129;

        /// <summary>The start of text</summary>
        private const byte Stx = 2;

        /// <summary>
        /// Gets or sets the state of the response.
        /// </summary>
        /// <value>
        /// Enumeration value containing the current response state
        /// </value>
        public Response ResponseState { get; set; }

        /// <summary>
        /// Calculates the CRC 16 of data
        /// </summary>
        /// <param name="data">byte value</param>
        /// <returns>calculated checksum</returns>
        public static ushort Crc16Ccitt(byte[] data)
        {
            // CRC-16 with initial value 0 and MSB-first processing, as XModem-CRC uses; Polynom
            // 4129 is 0x1021.
            ushort crc = 0;
            foreach (var b in data)
            {
                crc ^= (ushort)(b << 8);
                for (var i = 0; i < 8; i++)
                {
                    if ((crc & 0x8000) != 0)
                    {
                        crc = (ushort)((crc << 1) ^ Polynom);
                    }
                    else
                    {
                        crc <<= 1;
                    }
                }
            }

            return crc;
        }

        /// <summary>
        /// Returns a command.
        /// </summary>
        /// <param name="cmd">not used</param>
        /// <returns>empty string value</returns>
        public string GetCommand(Commands cmd)
        {
            return string.Empty;
        }

        public string Response(string response)
        {
            return string.Empty;
        }

        /// <summary>
        /// Gets the xmodem commands by firmware image.
        /// </summary>
        /// <returns>
        /// Dictionary containing the firmware name as key and the content of this fw
        /// </returns>
        internal Dictionary<string, List<byte[]>> GetUpdateCommands()
        {
            // One packet list per firmware file, keyed by file name as given in the XML.
            return FwFileInfos.Instance.GetFirmwareContent().ToDictionary(elem => elem.Key, CreateCommandFromData);
        }

        /// <summary>
        /// Adds the Cycling Redundancy Check To Data
        /// </summary>
        /// <param name="data">byte value</param>
        private void AddCrc(List<byte> data)
        {
            // The checksum covers only the data block, not the header, so it is calculated before
            // the header is joined.
            var crc = Crc16Ccitt(data.ToArray());

            // CRC-Lo Byte
            data.Add((byte)(crc & 0x00FF));

            // CRC-Hi Byte
            data.Add((byte)((crc & 0xFF00) >> 8));
        }

        /// <summary>
        /// Adds the xmodem header and inverted sequence number to data.
        /// </summary>
        /// <param name="packetNumber">The packet number</param>
        /// <param name="message">The message to add the header to</param>
        private static void AddXmodemHeader(byte packetNumber, List<byte> message)
        {
            // Start Of Text = 0x02
            message.Add(Stx);

            // Sequence number
            message.Add(packetNumber);

            // packet number inverted
            message.Add((byte)(255 - packetNumber));
        }

        /// <summary>
        /// Creates command from binary data.
        /// </summary>
        /// <param name="data">The binary data.</param>
        /// <returns>List of command containing byte values</returns>
        private List<byte[]> CreateCommandFromData(KeyValuePair<string, List<byte[]>> data)
        {
            // Packet numbers start at 1 and wrap from 255 to 0 because they are bytes, so images
            // longer than 255 packets reuse numbers.
            byte packetNumber = 1;
            var commandsPerFirmware = new List<byte[]>();

            foreach (var cmds in data.Value)
            {
                var tmpList = new List<byte>();
                // The CRC is appended low byte first, then high byte, after the data.
                var byteList = new List<byte>(cmds);
                AddXmodemHeader(packetNumber++, tmpList);
                AddCrc(byteList);
                // Packet layout: STX, sequence, inverted sequence, 1024 data bytes, 2 CRC bytes,
                // 1029 bytes in total.
                tmpList.AddRange(byteList);

                commandsPerFirmware.Add(tmpList.ToArray());
            }

            return commandsPerFirmware;
        }
    }
}
