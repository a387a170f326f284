/*
 * Defines an offline parameter holding a 32-bit unsigned value with an inclusive minimum and
 * maximum, an optional list of distinct values, and display and edit format strings, plus the
 * template that registers these properties. Each property is read and written through the base
 * class by its PropertyIds constant. ValidateInternal checks the value against the range, and
 * WriteData and ReadData persist the formats and numbers in one fixed order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.ParameterDataBinding;
using SydaRio.DtmManager.Parameter.Model.Types.Common;
using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Resources;

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
    public class UIntOfflineParameter : OfflineValueParameter<uint>
    {
        public static readonly string ParameterTypeId = "UIntOfflineType";

        public IEnumerable<DistinctValue<uint>> DistinctValues
        {
            get
            {
                return GetInternalValue<ReadOnlyCollection<DistinctValue<uint>>>(PropertyIds.DistinctValues);
            }
            set
            {
                // The incoming sequence is copied into a new list before wrapping, so later
                // changes to the caller's collection are not seen. A null argument makes ToList
                // throw ArgumentNullException.
                var newValue = new ReadOnlyCollection<DistinctValue<uint>>(value.ToList());
                SetInternalValue(PropertyIds.DistinctValues, newValue);
            }
        }

        public string DisplayFormat
        {
            get { return GetInternalValue<string>(PropertyIds.DisplayFormat); }
            set { SetValueByConstant(PropertyIds.DisplayFormat, value, true); }
        }

        public string EditFormat
        {
            get { return GetInternalValue<string>(PropertyIds.EditFormat); }
            set { SetValueByConstant(PropertyIds.EditFormat, value, true); }
        }

        public override object GetValue()
        {
            return Value;
        }

        public override void SetValue(object value)
        {
            try
            {
                // Convert rounds and range-checks: 3.7 becomes 4 and "42" becomes 42. A value of
                // -1 or one above uint.MaxValue overflows, and text such as "abc" fails to parse.
                // Each such failure is rethrown as ArgumentException, with the original exception
                // as the inner one.
                Value = Convert.ToUInt32(value);
            }
            catch (Exception e)
            {
                throw new ArgumentException(ExceptionTexts.SetValue_Value_InvalidType, "value", e);
            }
        }

        protected override void WriteData(BinaryWriter binaryWriter)
        {
            if (binaryWriter == null) throw new ArgumentNullException("binaryWriter");

            base.WriteData(binaryWriter);

            // The field order here must match ReadData exactly: base data, the two nullable format
            // strings, then value, maximum and minimum at 4 bytes each.
            WriteNullable(binaryWriter, DisplayFormat);
            WriteNullable(binaryWriter, EditFormat);
            binaryWriter.Write(Value);
            binaryWriter.Write(MaximumValue);
            binaryWriter.Write(MinimumValue);
        }

        protected override void ReadData(BinaryReader binaryReader)
        {
            if (binaryReader == null) throw new ArgumentNullException("binaryReader");

            base.ReadData(binaryReader);

            SetValueByConstant(PropertyIds.DisplayFormat, ReadNullable(binaryReader), false);
            SetValueByConstant(PropertyIds.EditFormat, ReadNullable(binaryReader), false);

            // These are read in the order WriteData wrote them. The assignments go through the
            // property setters rather than SetValueRange, so no check that the minimum is not
            // above the maximum happens here.
            Value = binaryReader.ReadUInt32();
            MaximumValue = binaryReader.ReadUInt32();
            MinimumValue = binaryReader.ReadUInt32();
        }

        public uint MaximumValue
        {
            get { return GetInternalValue<uint>(PropertyIds.MaximumValue); }
            set { SetInternalValue(PropertyIds.MaximumValue, value); }
        }

        public uint MinimumValue
        {
            get { return GetInternalValue<uint>(PropertyIds.MinimumValue); }
            set { SetInternalValue(PropertyIds.MinimumValue, value); }
        }

        public void SetValueRange(uint minimumValue, uint maximumValue)
        {
            // Equal bounds are allowed and give a one-value range. Only a minimum above the
            // maximum is rejected, and that happens before either property changes.
            if (Comparer<uint>.Default.Compare(minimumValue, maximumValue) > 0)
            {   
                throw new ArgumentException(@"minimumValue can't be greater than maximumValue.");
            }

            MinimumValue = minimumValue;
            MaximumValue = maximumValue;
        }

        protected override void ValidateInternal(uint value)
        {
            var comparer = Comparer<uint>.Default;
            // Both bounds are inclusive: with minimum 10 and maximum 20, the value 20 is valid,
            // and 21 is marked invalid with the message "The value should be within 10 to 20."
            if (comparer.Compare(value, MinimumValue) >= 0 && comparer.Compare(value, MaximumValue) <= 0)
            {
                SetValid();
            }
            else
            {
                SetInvalid(string.Format("The value should be within {0} to {1}.", MinimumValue, MaximumValue));
            }
        }
    }

    public class UIntOfflineParameterTemplate : OfflineParameterTemplateBase<UIntOfflineParameter>
    {
        public UIntOfflineParameterTemplate()
            : base(UIntOfflineParameter.ParameterTypeId)
        {
        }

        protected override void CreateProperties()
        {
            base.CreateProperties();

            // All seven properties start as null with dynamic storage. The four numeric ones use
            // the unsigned int type, and the two formats use the string type.
            AddProperty(PropertyIds.Value, null, StorageClass.Dynamic, new UIntType());
            AddProperty(PropertyIds.DefaultValue, null, StorageClass.Dynamic, new UIntType());
            AddProperty(PropertyIds.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType());
            AddProperty(PropertyIds.MaximumValue, null, StorageClass.Dynamic, new UIntType());
            AddProperty(PropertyIds.MinimumValue, null, StorageClass.Dynamic, new UIntType());
            AddProperty(PropertyIds.DisplayFormat, null, StorageClass.Dynamic, new Model.Types.StringType());
            AddProperty(PropertyIds.EditFormat, null, StorageClass.Dynamic, new Model.Types.StringType());
        }
    }
}
