/*
 * Contract for the option fields of a protocol frame (control, counter byte, network id and
 * encoding), plus a method that yields the header bytes.
 */
using System.Collections.Generic;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.Stack
{
    internal interface IProtocolOptionFields
    {
        ProtocolControl ProtocolControl { get; set; }

        byte CounterByte { get; set; }

        byte NetworkId { get; set; }

        CanOpenDefinitions.EncodedData EncodedData { get; set; }

        IEnumerable<byte> GetHeader();
    }
}
