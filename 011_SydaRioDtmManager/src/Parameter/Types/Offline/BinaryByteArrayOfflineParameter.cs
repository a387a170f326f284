/*
 * Holds a byte array as an offline parameter value and serializes it after the base data as an
 * Int32 length followed by the raw bytes. ReadData reads the length and then that many bytes.
 * SetValue accepts only a byte[]. DistinctValues is kept as a read-only snapshot of the assigned
 * sequence.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
    /// <summary>
    /// Describes a ByteArray type offline parameter.
    /// </summary>
    public class BinaryByteArrayOfflineParameter : OfflineValueParameter<byte[]>
    {
        #region public IEnumerable<DistinctValue<TInValueType>> DistinctValues

        public IEnumerable<DistinctValue<Byte[]>> DistinctValues
        {
            get { return GetInternalValue<ReadOnlyCollection<DistinctValue<Byte[]>>>(OfflineParameterProperties.DistinctValues); }
            set
            {
                // ToList copies the sequence, so changes to the caller's collection are not seen
                // later.
                var valueCopy = new ReadOnlyCollection<DistinctValue<Byte[]>>(value.ToList());
                SetInternalValue(OfflineParameterProperties.DistinctValues, valueCopy);
            }
        }
        #endregion
        #region protected override void WriteData(BinaryWriter binaryWriter)

        protected override void WriteData(BinaryWriter binaryWriter)
        {
            if (binaryWriter == null)
                throw new ArgumentNullException("binaryWriter");
            // The base fields come first, matching the read order in ReadData.
            base.WriteData(binaryWriter);
            var length = Value.Length;
            // A length prefix is needed because the raw bytes carry no size. An empty array writes
            // 0 and no data bytes.
            binaryWriter.Write(length);
            binaryWriter.Write(Value);
        }
        #endregion
        #region protected override void ReadData(BinaryReader binaryReader)

        protected override void ReadData(BinaryReader binaryReader)
        {
            if (binaryReader == null)
                throw new ArgumentNullException("binaryReader");
            base.ReadData(binaryReader);

            var length = binaryReader.ReadInt32();
            // If the stream ends early, ReadBytes returns fewer bytes than the prefix promised, so
            // Value can be shorter than the length read.
            Value = binaryReader.ReadBytes(length);
        }
        #endregion
        #region member: GetValue, SetValue

        public override object GetValue()
        {
            return Value;
        }
        public override void SetValue(object value)
        {
            // A null value fails this check and is rejected.
            if (!(value is byte[]))
                throw new ArgumentException(Resources.ExceptionTexts.SetValue_Value_InvalidType, "value");
            Value = (byte[])value;
        }
        #endregion

        public static readonly string ParameterTypeId = "BinaryByteArrayOfflineType";
    }


}
