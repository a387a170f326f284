/*
 * Holds a BitArray as an offline parameter value and serializes it after the base parameter data.
 * The value is written as an Int32 bit count, followed by the bits packed into whole bytes.
 * ReadData reverses this: it reads the count, works out the same byte count, reads that many bytes
 * and trims the rebuilt array back to the count. SetValue accepts only a BitArray. DistinctValues
 * is stored as a read-only snapshot of whatever sequence is assigned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
    /// <summary>
    /// Describes a BitArray type offline parameter.
    /// </summary>
    public class BinaryBitArrayOfflineParameter : OfflineValueParameter<BitArray>
    {
        #region protected override void WriteData(BinaryWriter binaryWriter)

        protected override void WriteData(BinaryWriter binaryWriter)
        {
            if (binaryWriter == null)
                throw new ArgumentNullException("binaryWriter");
            // Base data goes first so that ReadData, which also calls the base first, finds the
            // fields in the same order.
            base.WriteData(binaryWriter);
            var bitCount = Value.Count;
            // Rounds up to whole bytes. For example, 10 bits give (10 + 7) / 8 = 2 bytes, 16 bits
            // give 2 bytes and 0 bits give 0 bytes.
            var byteCount = (bitCount + 7) / 8;
            var byteArray = new byte[byteCount];
            Value.CopyTo(byteArray, 0);
            // The count is needed on read because the packed bytes alone cannot tell 10 bits from
            // 16.
            binaryWriter.Write(bitCount); // Bit count
            binaryWriter.Write(byteArray); // Bit values packed into byte array
        }
        #endregion
        #region protected override void ReadData(BinaryReader binaryReader)

        protected override void ReadData(BinaryReader binaryReader)
        {
            if (binaryReader == null)
                throw new ArgumentNullException("binaryReader");
            base.ReadData(binaryReader);
            int bitCount = binaryReader.ReadInt32();
            // Must use the same rounding as WriteData, or the reader would consume too few or too
            // many bytes.
            int byteCount = (bitCount + 7) / 8;
            // Bit values packed into byte array
            var byteArray = binaryReader.ReadBytes(byteCount);
            // A BitArray built from bytes always has a multiple of 8 bits, so Length trims the
            // padding. For example, 10 bits arrive as 2 bytes, giving 16 bits, which are cut back
            // to 10. If the stream ends early, ReadBytes returns fewer bytes and setting Length
            // pads the array with false bits.
            Value = new BitArray(byteArray) { Length = bitCount };
        }
        #endregion
        #region public override object GetValue()

        public override object GetValue()
        {
            return Value;
        }
        #endregion
        #region public override void SetValue(object value)

        public override void SetValue(object value)
        {
            // A null value also fails this check and is rejected.
            if (!(value is BitArray))
                throw new ArgumentException(Resources.ExceptionTexts.SetValue_Value_InvalidType, "value");
            Value = (BitArray)value;
        }
        #endregion
        #region public IEnumerable<DistinctValue<TInValueType>> DistinctValues

        public IEnumerable<DistinctValue<BitArray>> DistinctValues
        {
            get
            {
                return GetInternalValue<ReadOnlyCollection<DistinctValue<BitArray>>>(OfflineParameterProperties.DistinctValues);
            }
            set
            {
                // ToList copies the sequence, so later changes to the caller's collection do not
                // reach the stored list.
                var valueCopy = new ReadOnlyCollection<DistinctValue<BitArray>>(value.ToList());
                SetInternalValue(OfflineParameterProperties.DistinctValues, valueCopy);
            }
        }
        #endregion

        /// <summary>
        /// Passed to the template's base constructor to pair the template with this parameter type.
        /// </summary>
        public static readonly string ParameterTypeId = "BinaryBitArrayOfflineType";
    }
}
