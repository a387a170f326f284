/*
 * Defines numeric codes for a set of CANopen-style data types and a table that maps each code to a
 * byte size. Unsigned types use 0x00–0x07 and signed integers 0x10–0x17, so the low nibble grows
 * with width. Reals sit at 0x20/0x21, and the remaining kinds each have their own high nibble.
 */
using System;
using System.Collections.Generic;

namespace Telsarel.CBX200.Dtm
{
    public static class CanOpenConstants
    {
        public const byte ExtendenException = 0xFF;

        public enum DataTypeEnum
        {
            Boolean = 0x30,
            Unsigned8 = 0x00,
            Unsigned16 = 0x01,
            Unsigned24 = 0x02,
            Unsigned32 = 0x03,
            Unsigned40 = 0x04,
            Unsigned48 = 0x05,
            Unsigned56 = 0x06,
            Unsigned64 = 0x07,
            Integer8 = 0x10,
            Integer16 = 0x11,
            Integer24 = 0x12,
            Integer32 = 0x13,
            Integer40 = 0x14,
            Integer48 = 0x15,
            Integer56 = 0x16,
            Integer64 = 0x17,
            Real32 = 0x20,
            Real64 = 0x21,
            TimeOfDay = 0x40,
            VisibleString = 0x50,
            Domain = 0x60
        }

        /// <summary>
        /// Each of the 22 enum members has exactly one entry, so indexing with any defined member
        /// succeeds. A cast value that is not a member throws KeyNotFoundException. The field is
        /// public, static and mutable, so a change made by any caller is seen by every user of the
        /// table.
        /// </summary>
        public static Dictionary<DataTypeEnum, byte> DataTypeByteSize = new Dictionary<DataTypeEnum, byte>
        {
            { DataTypeEnum.Boolean, 0x01 },
            { DataTypeEnum.Integer8, 0x01 },
            { DataTypeEnum.Integer16, 0x02 },
            { DataTypeEnum.Integer24, 0x03 },
            { DataTypeEnum.Integer32, 0x04 },
            { DataTypeEnum.Integer40, 0x05 },
            { DataTypeEnum.Integer48, 0x06 },
            { DataTypeEnum.Integer56, 0x07 },
            { DataTypeEnum.Integer64, 0x08 },
            { DataTypeEnum.Unsigned8, 0x01 },
            { DataTypeEnum.Unsigned16, 0x02 },
            { DataTypeEnum.Unsigned24, 0x03 },
            { DataTypeEnum.Unsigned32, 0x04 },
            { DataTypeEnum.Unsigned40, 0x05 },
            { DataTypeEnum.Unsigned48, 0x06 },
            { DataTypeEnum.Unsigned56, 0x07 },
            { DataTypeEnum.Unsigned64, 0x08 },
            { DataTypeEnum.Real32, 0x04 },
            { DataTypeEnum.Real64, 0x08 },
            { DataTypeEnum.TimeOfDay, 0x06 },
            { DataTypeEnum.VisibleString, 0x01 },
            { DataTypeEnum.Domain, 0x01 }
        };
    }
}
