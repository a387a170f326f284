/*
 * Holds a Boolean as an offline parameter value and serializes it after the base data as a single
 * Boolean. ReadData reads it back in the same order. SetValue accepts only a boxed Boolean.
 * DistinctValues is stored as a read-only snapshot of the assigned sequence.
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
    /// Describes a Boolean type offline parameter.
    /// </summary>
    public class BoolOfflineParameter : OfflineValueParameter<Boolean>
    {
        #region public IEnumerable<DistinctValue<TInValueType>> DistinctValues
        /// <summary>
        /// Gets or sets a list of valid values.
        /// </summary>
        /// <value>The list of valid values or null.</value>
        public IEnumerable<DistinctValue<Boolean>> DistinctValues
        {
            get { return GetInternalValue<ReadOnlyCollection<DistinctValue<Boolean>>>(OfflineParameterProperties.DistinctValues); }
            set
            {
                // ToList copies the sequence, so changes to the caller's collection made later are
                // not stored.
                var valueCopy = new ReadOnlyCollection<DistinctValue<Boolean>>(value.ToList());
                SetInternalValue(OfflineParameterProperties.DistinctValues, valueCopy);
            }
        }
        #endregion
        #region protected override void WriteData(BinaryWriter binaryWriter)

        protected override void WriteData(BinaryWriter binaryWriter)
        {
            if (binaryWriter == null)
                throw new ArgumentNullException("binaryWriter");
            // The base fields come first, matching the order in ReadData.
            base.WriteData(binaryWriter);
            // BinaryWriter stores a bool as one byte.
            binaryWriter.Write(Value);
        }
        #endregion
        #region protected override void ReadData(BinaryReader binaryReader)

        protected override void ReadData(BinaryReader binaryReader)
        {
            if (binaryReader == null)
                throw new ArgumentNullException("binaryReader");
            base.ReadData(binaryReader);
            // Read order must mirror WriteData: base fields, then the single Boolean.
            Value = binaryReader.ReadBoolean();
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
            // Only a boxed bool passes. An int 1, a string "true" and null are all rejected rather
            // than converted.
            if (!(value is Boolean))
                throw new ArgumentException(Resources.ExceptionTexts.SetValue_Value_InvalidType, "value");
            Value = (Boolean)value;
        }
        #endregion

        /// <summary>
        /// Passed to the template's base constructor to pair the template with this parameter type.
        /// </summary>
        public static readonly string ParameterTypeId = "BoolOfflineType";
    }
}
