#region Namespace Imports

using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types.Core;

#endregion

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
   /// <summary>
   /// Represents an offline parameter which of type Float.
   /// </summary>
   public class FloatOfflineParameter : OfflineValueParameter<Single>
   {
      /// <summary>
      /// The ParameterTypeId of this parameter class.
      /// </summary>
      public static readonly string ParameterTypeId = "FloatOfflineType";

      /// <summary>
      /// Initializes a new instance of the <see cref="FloatOfflineParameter"/> class.
      /// </summary>
      /// <param name="valueSource">The value source.</param>
      public FloatOfflineParameter(ValueSource valueSource) : base(valueSource)
      {
      }

      /// <summary>
      /// Gets or sets the distinct values, indexed by their value.
      /// </summary>
      /// <value>The distinct values by value.</value>
      public IEnumerable<DistinctValue<float>> DistinctValues
      {
         get
         {
            return GetInternalValue<ReadOnlyCollection<DistinctValue<float>>>(PropertyIds.DistinctValues);
         }

         set
         {
            // Copies the input into a list before wrapping it, so later changes to the caller's
            // sequence are not seen. A null value throws here.
            var propertyValue = new ReadOnlyCollection<DistinctValue<float>>(value.ToList());
            SetInternalValue(PropertyIds.DistinctValues, propertyValue);
         }
      }
      
      /// <summary>
      /// Gets or sets the display format. This is a complex .NET format string, e.g., "{0}{{GiB}}".
      /// </summary>
      public string DisplayFormat
      {
         get
         {
            return GetInternalValue<string>(PropertyIds.DisplayFormat);
         }

         set
         {
            // The true flag marks this as a user change. The read path passes false for the same
            // property.
            SetValueByConstant(PropertyIds.DisplayFormat, value, true);
         }
      }

      /// <summary>
      /// Gets or sets the edit format. This is a .NET format string, e.g., "{0:0.00}".
      /// </summary>
      public string EditFormat
      {
         get
         {
            return GetInternalValue<string>(PropertyIds.EditFormat);
         }

         set
         {
            SetValueByConstant(PropertyIds.EditFormat, value, true);
         }
      }

      #region Marshalling

      /// <summary>
      /// Writes the data.
      /// </summary>
      /// <param name="binaryWriter">The binary writer.</param>
      protected override void WriteData(BinaryWriter binaryWriter)
      {
         if (binaryWriter == null)
         {
            throw new ArgumentNullException("binaryWriter");
         }

         // first perform the base method tasks
         base.WriteData(binaryWriter);

         // write extended properties
         WriteNullable(binaryWriter, DisplayFormat);
         // The two format strings, the value, the maximum and the minimum must stay in this order.
         // ReadData reads them back in exactly this sequence.
         WriteNullable(binaryWriter, EditFormat);

         // write the value
         binaryWriter.Write(Value);

         // write constraints
         binaryWriter.Write(MaximumValue);
         // Maximum is written before minimum. The reader depends on this order.
         binaryWriter.Write(MinimumValue);
      }

      /// <summary>
      /// Reads the data.
      /// </summary>
      /// <param name="binaryReader">The binary reader.</param>
      protected override void ReadData(BinaryReader binaryReader)
      {
         if (binaryReader == null)
         {
            throw new ArgumentNullException("binaryReader");
         }

         // first perform the base method tasks
         base.ReadData(binaryReader);

         // read extended properties
         SetValueByConstant(PropertyIds.DisplayFormat, ReadNullable(binaryReader), false);
         // Restores the formats with the flag false, unlike the public setters, which pass true.
         SetValueByConstant(PropertyIds.EditFormat, ReadNullable(binaryReader), false);

         // read the value
         Value = binaryReader.ReadSingle();

         // read constraints
         MaximumValue = binaryReader.ReadSingle();
         // Minimum is read after maximum, matching the write order.
         MinimumValue = binaryReader.ReadSingle();
      }
      #endregion

      /// <summary>
      /// Returns a clone of the value of this value parameter.
      /// </summary>
      /// <returns> Returns a clone of the value of this value parameter as <see cref="Object"/>.</returns>
      public override object GetValue()
      {
         return Value;
      }

      /// <summary>
      /// Sets the given value representation object to the data model of this parameter.
      /// </summary>
      /// <param name="value">The value representation to set.</param>
      public override void SetValue(object value)
      {
         // Only a boxed float is accepted, with no numeric conversion. A boxed double throws here.
         if (!(value is Single))
         {
            throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.ExceptionTexts.SetValue_Value_InvalidType, value, typeof(System.Single)), "value");
         }

         Value = (Single)value;
      }

      /// <summary>
      /// Gets or sets the maximum value of this float offline parameter.
      /// </summary>
      /// <value>The maximum value.</value>
      public float MaximumValue
      {
         get
         {
            return GetInternalValue<float>(PropertyIds.MaximumValue);
         }

         set
         {
            SetInternalValue(PropertyIds.MaximumValue, value);
         }
      }

      /// <summary>
      /// Gets or sets the minimum value of this float offline parameter.
      /// </summary>
      /// <value>The minimum value.</value>
      public float MinimumValue
      {
         get
         {
            return GetInternalValue<float>(PropertyIds.MinimumValue);
         }

         set
         {
            SetInternalValue(PropertyIds.MinimumValue, value);
         }
      }

      /// <summary>
      /// Sets the value range for valid values.
      /// </summary>
      /// <param name="minimumValue">The minimum value.</param>
      /// <param name="maximumValue">The maximum value.</param>
      public void SetValueRange(float minimumValue, float maximumValue)
      {
         // The comparer puts NaN below every other value, so a NaN minimum never throws here.
         if (Comparer<float>.Default.Compare(minimumValue, maximumValue) > 0)
         {
            throw new ArgumentException("minimumValue can't be greater than maximumValue.");
         }

         // Minimum is set before maximum. Neither setter checks the range itself, so only this
         // method enforces minimum not greater than maximum.
         MinimumValue = minimumValue;
         MaximumValue = maximumValue;
      }

      /// <summary>
      /// Validates the specified float value.
      /// </summary>
      /// <param name="value">The new value of this float offline parameter.</param>
      protected override void ValidateInternal(float value)
      {
         var comparer = Comparer<Single>.Default;

         // Both bounds are inclusive. With limits 0 to 10, the values 0 and 10 are valid and 10.5
         // is not. The comparer puts NaN below everything.
         if (comparer.Compare(value, MinimumValue) >= 0 && comparer.Compare(value, MaximumValue) <= 0)
         {
            SetValid();
         }
         else
         {
            // The message token carries the current limits for display.
            SetInvalid(new ResourceToken("dtmMANAGER3_Standard_Library", "Validation_ValueOutOfRange", 
               MinimumValue, MaximumValue));
         }
      }
   }
}
