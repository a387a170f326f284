/*
 * Holds an offline parameter whose value is a float array plus an optional display-format string,
 * and stores both in a binary stream. ReadData must consume fields in exactly the order WriteData
 * emits them: base data, then the display format, then an Int32 element count, then each element
 * as a four-byte single.
 */
using System;
using System.IO;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Model.Types.Common;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Parameter.Types.Offline;
using Unme.Common;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Parameter.Offline
{
    public class BinaryFloatArrayOfflineParameter : OfflineValueParameter<float[]>
    {
        #region Fields

        /// <summary>
        /// The template passes this to its base constructor; it is the key that ties this parameter
        /// class to BinaryFloatArrayOfflineParameterTemplate.
        /// </summary>
        public static readonly string ParameterTypeId = "BinaryFloatArrayOfflineType";

        #endregion

        #region Constructors

        public BinaryFloatArrayOfflineParameter(ValueSource valueSource) : base(valueSource)
        {
            // Nothing to do
        }

        #endregion

        #region Properties
        public string DisplayFormat
        {
            get { return GetInternalValue<string>(PropertyIds.DisplayFormat); }
            set { SetValueByConstant(PropertyIds.DisplayFormat, value, true); }
        }
        #endregion

        #region Overrides of ParameterCore

        public override object GetValue()
        {
            return Value;
        }

        public override void SetValue(object value)
        {
            // Only a float[] passes; null also fails this test, so a null raises ArgumentException
            // instead of clearing Value.
            if (!(value is float[]))
                throw new ArgumentException(@"Invalid type", "value");

            Value = (float[])value;
        }

        protected override void WriteData(BinaryWriter binaryWriter)
        {
            if (binaryWriter == null)
                throw new ArgumentNullException("binaryWriter");

            base.WriteData(binaryWriter);
            WriteNullable(binaryWriter, DisplayFormat);

            // Example: {1.5f, 2f} writes the count 2 as four bytes, then eight bytes of
            // little-endian singles.
            binaryWriter.Write(Value.Length);
            Value.ForEach(value => binaryWriter.Write(value));
        }

        protected override void ReadData(BinaryReader binaryReader)
        {
            if (binaryReader == null)
                throw new ArgumentNullException("binaryReader");

            base.ReadData(binaryReader);
            SetValueByConstant(PropertyIds.DisplayFormat, ReadNullable(binaryReader), false);

            var length = binaryReader.ReadInt32();
            // Sized from the stored count, so a negative count makes this allocation throw, and a
            // stream that ends early makes ReadSingle throw EndOfStreamException.
            var list = new float[length];
            for (int i = 0; i < length; i++)
            {
                list[i] = binaryReader.ReadSingle();
            }

            Value = list;
        }
        #endregion

    }
}
