/*
 * Builds XMODEM-1K data packets from the firmware blocks held by FwFileInfos. GetUpdateCommands
 * maps each image name to its packets: 0x02, the packet number, its complement, the 1024 data
 * bytes and a 16-bit CRC, 1029 bytes each. ResponseState is plain storage, and GetCommand and
 * Response return empty strings whatever they are given.
 */
using System;
using System.Collections.Generic;
using Firmware_Loader.FirmwareImageInfos;

namespace Firmware_Loader.Protocol
{
internal class XModem1K : IProtocol
{
  private const byte Stx = 0x02;
  public const byte Eot = 0x04;
  internal const byte Ack = 0x06; 
  private const byte Nak = 0x15;
  
  internal ushort MaxRetrans = 25;
  private const ushort Polynom = 0x1021;

  #region IProtocol
  public MyResponse ResponseState
  {
    get;
    set;
  }

  public string GetCommand(Commands cmd)
  {
    return String.Empty;
  }

  public string Response(string response)
  {
    return String.Empty;
  }
  #endregion

  #region Crcs

  /// <summary>
  /// Right-shifting CRC over packet[0] through packet[endOfPacket] inclusive, so endOfPacket is the
  /// last index, not a length; it starts at 0xFFFF.
  /// </summary>
  private ushort CalcCrc(byte[] packet, int endOfPacket)
  {
    ushort crc = 0xFFFF;
    
    for (int i = 0; i <= endOfPacket; i++)
    {
      crc ^= (packet[i]);
      for (int j = 0; j <= 7; j++)
      {
        if ((crc & 0x0001) > 0)
        {
          crc >>= 1;
          crc ^= Polynom;
        }
        else
        {
          crc >>= 1;
        }
      }
    }

    return crc;
  }
   
  #endregion
  
  internal Dictionary<String, List<byte[]>> GetUpdateCommands()
  {
    var rawCommands =  FwFileInfos.Instance.GetFirmwareContent();
    var commandMap = new Dictionary<String, List<byte[]>>();
    foreach (var keyValuePair in rawCommands)
    {
      var commands = CreateCommandFromData(keyValuePair);
      commandMap.Add(keyValuePair.Key, commands);
    }
    return commandMap;
  }

  private List<byte[]> CreateCommandFromData(KeyValuePair<String, List<byte[]>> imageBlocks)
  {
    // Numbering restarts at 1 for each image, and the counter is a single byte.
    byte packageCounter = 1;
    var allCommands = new List<byte[]>();
    
    foreach (var block in imageBlocks.Value)
    {
      var message = new List<byte>();
      var data = new List<byte>(block);

      AddXmodemHeader(packageCounter++, message);
      AddCrc(data);
      
      message.AddRange(data);
      allCommands.Add(message.ToArray());
    }

    return allCommands;
  }

  private void AddXmodemHeader(byte packetNumber, List<byte> message)
  {
    message.Add(Stx);
    message.Add(packetNumber);
    // Example: packet 3 gets the header 0x02, 3, 252.
    message.Add((byte)(0xff - packetNumber));
  }

  private void AddCrc(List<byte> data)
  {
    // The CRC covers only the data bytes, not the header.
    ushort cSum = Crc16Ccitt(data.ToArray());

    data.Add((byte)cSum);
    data.Add((byte)(cSum >> 8));
  }

  /// <summary>
  /// MSB-first CRC with polynomial 0x1021, start value 0 and no final XOR, which is CRC-16/XMODEM;
  /// the text 123456789 gives 0x31C3.
  /// </summary>
  public ushort Crc16Ccitt(byte[] data)
  {
    ushort topCheckbyte = 0;

    foreach (byte bit in data)
    {
      //   create top byte from number being added            -->  (before)   -->   (after) 
      topCheckbyte ^= (ushort) (bit << 8);                  // 0000 0000 0000    0101 1010 0000 
      
      for (var i = 0; i < 8; ++i)
      {
        if ((topCheckbyte & 32768) != 0)
        {
          // shift bit to left   
          topCheckbyte = (ushort) ((topCheckbyte << 1) ^ Polynom);   // 0011 1010 0000 0000  XOR 0001 0000 0010 0001 = 0010 1010 0010 0001
          continue;
        }
        // shift bit to left
        topCheckbyte <<= 1;
      }
    }
    
    return topCheckbyte;
  }
}
}   
