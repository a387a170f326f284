#region Namespace Imports

using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types.Core;

#endregion

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
   /// <summary>
   /// Represents an offline parameter which selects one entry of a set of enumeration entries.
   /// </summary>
   public class EnumerationOfflineParameter : OfflineValueParameter<Int32>
   {
      /// <summary>
      /// The ParameterTypeId of this parameter class.
      /// </summary>
      public static readonly string ParameterTypeId = "EnumerationOfflineType";

      /// <summary>
      /// Initializes a new instance of the <see cref="EnumerationOfflineParameter"/> class.
      /// </summary>
      /// <param name="valueSource">The value source.</param>
      public EnumerationOfflineParameter(ValueSource valueSource)
         : base(valueSource)
      {
      }

      /// <summary>
      /// Gets the entry selected by the current value.
      /// </summary>
      public EnumerationEntry SelectedEntry
      {
         // Returns null when no entry matches the current value, so callers must handle a value
         // that is outside the entries.
         get
         {
            var selectedValue = Value;
            // The value is copied to a local first so the lambda reads it once instead of once per
            // entry.
            return Entries.FirstOrDefault(it => it.Value == selectedValue);
         }
      }

      /// <summary>
      /// Gets or sets the possible entries of this enumeration.
      /// </summary>
      /// <value>The possible entries of this enumeration.</value>
      public IEnumerable<EnumerationEntry> Entries
      {
         get
         {
            return GetInternalValue<ReadOnlyCollection<EnumerationEntry>>(PropertyIds.Entries);
         }

         set
         {
            // Copies the input into a list before wrapping it. A null value throws here.
            var propertyValue = new ReadOnlyCollection<EnumerationEntry>(value.ToList());
            SetInternalValue(PropertyIds.Entries, propertyValue);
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
         var index = Value;

         // write the index
         binaryWriter.Write(index);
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
         var newValue = binaryReader.ReadInt32();

         // set the value
         Value = newValue;
      }
      #endregion

      /// <summary>
      /// Gets the value of this value parameter as <see cref="Object"/>.
      /// </summary>
      /// <returns> Returns the value of this value parameter as <see cref="Object"/>.</returns>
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
         // Convert.ToInt32 accepts any convertible value. Strings are parsed and floating-point
         // values are rounded, while null becomes 0.
         try
         {
            Value = Convert.ToInt32(value);
         }
         catch (Exception e)
         {
            // Wraps conversion failures, including overflow, as an argument error and keeps the
            // cause as the inner exception.
            throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.ExceptionTexts.SetValue_Value_InvalidType, value, typeof(System.Int32)), "value", e);
         }
      }
   }
}
