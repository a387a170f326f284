/*
 * Holds an offline parameter whose value is a ushort array and stores it after the base data as an
 * Int32 count followed by each element as two bytes. Unlike the float-array parameter it writes no
 * display format, so ReadData reads the count directly after the base data.
 */
using System;
using System.IO;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Model.Types.Common;
using SydaRio.DtmManager.Parameter.Types.Offline;
using Unme.Common;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Parameter.Offline
{
    public class BinaryShortArrayOfflineParameter : OfflineValueParameter<ushort[]>
    {
        public static readonly string ParameterTypeId = "BinaryShortArrayOfflineType";

        public BinaryShortArrayOfflineParameter(ValueSource valueSource) : base(valueSource)
        {
            // Nothing to do
        }

        public override object GetValue()
        {
            return Value;
        }

        public override void SetValue(object value)
        {
            if (!(value is ushort[]))
                throw new ArgumentException(@"Invalid type", "value");

            Value = (ushort[])value;
        }

        protected override void WriteData(BinaryWriter binaryWriter)
        {
            if (binaryWriter == null)
                throw new ArgumentNullException("binaryWriter");
            base.WriteData(binaryWriter);
            // Example: {1, 65535} writes the count 2 as four bytes, then four bytes of
            // little-endian elements.
            binaryWriter.Write(Value.Length);
            Value.ForEach(value => binaryWriter.Write(value));
        }
        protected override void ReadData(BinaryReader binaryReader)
        {
            if (binaryReader == null)
                throw new ArgumentNullException("binaryReader");

            base.ReadData(binaryReader);

            var length = binaryReader.ReadInt32();
            // Sized from the stored count, so a negative count makes this allocation throw, and a
            // stream that ends early makes ReadUInt16 throw EndOfStreamException.
            var list = new ushort[length];
            for (int i = 0; i < length; i++)
            {
                list[i] = binaryReader.ReadUInt16();
            }

            Value = list;
        }
    }
}
