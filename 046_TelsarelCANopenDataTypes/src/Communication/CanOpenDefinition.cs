using System;
using System.Diagnostics.CodeAnalysis;

namespace Telsarel.CANopen.DataTypes.Communication
{
    /// <summary>
    /// Contains constant definitions for the local bus
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1602:EnumerationItemsMustBeDocumented", Justification = "Reviewed. Suppression is OK here.")]
    public static class CanOpenDefinition
    {
        /// <summary>
        /// Contains the encoded data types defined in the CANopen Specification
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags", Justification = "Reviewed. Supression is OK here.")]
        public enum EncodedData : int
        {
            /// <summary>
            /// Boolean data type 
            /// </summary>
            Boolean = 0x30,

            /// <summary>
            /// 8 bit unsigned integer
            /// </summary>
            Unsigned8 = 0,

            /// <summary>
            /// 16 bit unsigned integer
            /// </summary>
            Unsigned16 = 1,

            /// <summary>
            /// 24 bit unsigned integer
            /// </summary>
            Unsigned24 = 2,

            /// <summary>
            /// 32 bit unsigned integer
            /// </summary>
            Unsigned32 = 3,

            /// <summary>
            /// 40 bit unsigned integer
            /// </summary>
            Unsigned40 = 4,

            /// <summary>
            /// 48 bit unsigned integer
            /// </summary>
            Unsigned48 = 5,

            /// <summary>
            /// 56 bit unsigned integer
            /// </summary>
            Unsigned56 = 6,

            /// <summary>
            /// 64 bit unsigned integer
            /// </summary>
            Unsigned64 = 7,

            /// <summary>
            /// 8 bit integer
            /// </summary>
            Integer8 = 0x10,

            /// <summary>
            /// 16 bit integer
            /// </summary>
            Integer16 = 0x11,

            /// <summary>
            /// 24 bit integer
            /// </summary>
            Integer24 = 0x12,

            /// <summary>
            /// 32 bit integer
            /// </summary>
            Integer32 = 0x13,

            /// <summary>
            /// 40 bit integer
            /// </summary>
            Integer40 = 0x14,

            /// <summary>
            /// 48 bit integer
            /// </summary>
            Integer48 = 0x15,

            /// <summary>
            /// 56 bit integer
            /// </summary>
            Integer56 = 0x16,

            /// <summary>
            /// 64 bit integer
            /// </summary>
            Integer64 = 0x17,

            /// <summary>
            /// 32 bit real number
            /// </summary>
            Real32 = 0x20,

            /// <summary>
            /// 64 bit real number
            /// </summary>
            Real64 = 0x21,

            /// <summary>
            /// Time of Day 
            /// </summary>
            TimeOfDay = 0x40,

            /// <summary>
            /// Visible String 
            /// </summary>
            VisibleString = 0x50,

            /// <summary>
            /// Domain Datatype 
            /// </summary>
            Domain = 0x60
        }
    }
}
