using System;
using System.Collections.Generic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.ChildCommunicationParts
{
  /// <summary>
  /// Stores information about a publishing register mapping.
  /// </summary>
  public class PublishedRegisterMapping
  {
    /// <summary>
    /// Both getters take the node id, so one mapping yields a different address and bit position
    /// per node.
    /// </summary>
    private readonly Func<byte, ushort> _startAddressGetter;
    private readonly Func<byte, uint> _startBitPositionGetter;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="index">Index to object dictionary object.</param>
    /// <param name="subIndex">Subindex to object dictionary object.</param>
    /// <param name="numberOfBits">The number of bits used by this register.</param>
    /// <param name="startAddressGetter">Function to get the start address based on the node id.</param>
    /// <param name="startBitPositionGetter">Function to get the start bit position based on the node id.</param>
    public PublishedRegisterMapping(ushort index, byte subIndex, uint numberOfBits, Func<byte, ushort> startAddressGetter, Func<byte, uint> startBitPositionGetter)
    {
      _startAddressGetter = startAddressGetter;
      _startBitPositionGetter = startBitPositionGetter;
      Index = index;
      SubIndex = subIndex;
      NumberOfBits = numberOfBits;
    }

    /// <summary>
    /// An index to a CANopen object in the object directory.
    /// </summary>
    public ushort Index { get; private set; }

    /// <summary>
    /// Sub index to a CANopen object.
    /// </summary>
    public byte SubIndex { get; private set; }

    /// <summary>
    /// Number of bits in the register.
    /// </summary>
    public uint NumberOfBits { get; private set; }

    /// <summary>
    /// GEts the start address for the register based on the given nodeId.
    /// </summary>
    /// <param name="nodeId">The node id.</param>
    public ushort GetStartAddress(byte nodeId)
    {
      // No range check here; the result depends entirely on the supplied getter.
      return _startAddressGetter(nodeId);
    }

    /// <summary>
    /// Gets the start bit position for the register based on the given nodeId.
    /// </summary>
    /// <param name="nodeId">The node id.</param>
    public uint GetStartBitPosition(byte nodeId)
    {
      return _startBitPositionGetter(nodeId);
    }
  }

  /// <summary>
  /// Container of the published register mappings.
  /// </summary>
  class PublishedRegisters
  {
    /// <summary>
    /// Creates the mapping from CANopen objects to readable Modbus registers.
    /// </summary>
    /// <returns>List of PublishedRegisterMapping.</returns>
    public static IEnumerable<PublishedRegisterMapping> CreateMappings()
    {
      // Currently returns an empty list, so no registers are published.
      return new List<PublishedRegisterMapping>();
    }
  }
}
