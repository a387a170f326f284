/*
 * Declares the property set for date/time offline parameters: CreateProperties, run through the
 * base template, registers the value, default, distinct-value, range and format properties, each
 * paired with a type-behaviour object. The nested DateTimeType accepts only null or a DateTime,
 * reports default(DateTime) as its default, and refuses to write values to or read them from a
 * stream.
 */
#region Namespace Imports

using System;
using System.IO;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Types.Common;
using SydaRio.DtmManager.Parameter.Types.Core;

#endregion

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
   /// <summary>
   /// Template class to create offline parameters of type <see cref="DateTimeOfflineParameter"/>.
   /// </summary>
   public class DateTimeOfflineParameterTemplate : OfflineParameterTemplateBase<DateTimeOfflineParameter>
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="DateTimeOfflineParameterTemplate"/> class.
      /// </summary>
      public DateTimeOfflineParameterTemplate() : base(DateTimeOfflineParameter.ParameterTypeId)
      {
      }

      protected override void CreateProperties()
      {
         // Lets the base template register its own properties before the date/time ones are added.
         base.CreateProperties();

         AddProperty(PropertyIds.Value, null, StorageClass.Dynamic, new DateTimeType());
         AddProperty(PropertyIds.DefaultValue, null, StorageClass.Dynamic, new DateTimeType());

         AddProperty(PropertyIds.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType());

         // The range bounds use DateTimeType as well, so they pass the same null-or-DateTime check
         // as the value.
         AddProperty(PropertyIds.MaximumValue, null, StorageClass.Dynamic, new DateTimeType());
         AddProperty(PropertyIds.MinimumValue, null, StorageClass.Dynamic, new DateTimeType());

         // The full name selects StringType from Model.Types, a namespace not among this file's
         // imports.
         AddProperty(PropertyIds.DisplayFormat, null, StorageClass.Dynamic, new SydaRio.DtmManager.Parameter.Model.Types.StringType()); 
         AddProperty(PropertyIds.EditFormat, null, StorageClass.Dynamic, new SydaRio.DtmManager.Parameter.Model.Types.StringType()); 
      }

      /// <summary>
      /// Defines the type behavior for the <see cref="DateTime"/>.
      /// </summary>
      internal class DateTimeType : TypeInfoBase
      {
        public override void Validate(object value, object constraints)
        {
           // A boxed DateTime passes the Nullable<DateTime> test, while any other non-null value,
           // such as a string, throws; constraints are ignored.
           if (value != null && !(value is Nullable<System.DateTime>))
           {
              throw new ArgumentException("value must be null or a DateTime.");
           }
        }

        public override object GetDefaultValue(object constraints)
         {
          // Returns DateTime.MinValue whatever the constraints are.
          return default(System.DateTime);
         }

        public override void WriteValueToStream(object value, Stream outStream)
        {
           throw new NotSupportedException("Writing a DateTime value to a stream is not supported.");
        }

        public override object ReadValueFromStream(Stream inStream)
        {
           throw new NotSupportedException("Reading a DateTime value from a stream is not supported.");
        }
      }
   }
}
