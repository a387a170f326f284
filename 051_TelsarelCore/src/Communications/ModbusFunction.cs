/*
 * Describes one Modbus function: its code, whether it reads or writes, a delegate that builds the
 * request frame and one that extracts the value.
 */
using System;
using System.Collections.Generic;

namespace Telsarel.Core.Communications
{
    public class ModbusFunction
    {
        public byte FunctionCode { get; set; }
        public FunctionMode Mode { get; set; }
        public Func<Dictionary<string, string>, string, Type, byte[]> CreateFrameFunc { get; set; }
        public Func<Dictionary<string, string>, byte[], byte[]> GetValue { get; set; }
    }

    public enum FunctionMode
    {
        Read,
        Write
    }
}
