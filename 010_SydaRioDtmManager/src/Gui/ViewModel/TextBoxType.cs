/*
 * Kinds of input a text box accepts: plain text, numeric types, time span, byte and bit arrays,
 * date and time, and hexadecimal.
 */
using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;

namespace SydaRio.DtmManager.Gui.ViewModel
{
    public enum TextBoxType
    {
        Text,
        Integer,
        Double,
        Float,
        Long,
        Byte,
        UInt32,
        UInt64,
        TimeSpan,
        ByteArray,
        BitArray,
        DateTime,
        IntDec,
        Hexadecimal,
    }
}
