/*
 * Holds a one-byte function code and a mode, plus two delegates: one builds a frame as bytes, and
 * the other turns given bytes into value bytes. Both delegates take a string dictionary.
 */
using System;
using System.Collections.Generic;

namespace Telsarel.Core.Communications
{
    /// <summary>
    /// Implementation of ModbusFunction for DTM communication.
    /// </summary>
    public class ModbusFunction
    {
        public byte FunctionCode { get; set; }
        public FunctionMode Mode { get; set; }

        /// <summary>
        /// Both delegates stay null until assigned, so calling an unset one throws
        /// NullReferenceException.
        /// </summary>
        public Func<Dictionary<string, string>, string, Type, byte[]> CreateFrameFunc { get; set; }
        public Func<Dictionary<string, string>, byte[], byte[]> GetValue { get; set; }
    }
}
