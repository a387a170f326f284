/*
 * Defines the property layout for TimeSpanOfflineParameter and supplies TimeSpanType, a nested
 * type descriptor for its TimeSpan properties. CreateProperties adds Value, DefaultValue,
 * MaximumValue and MinimumValue after the common offline properties. TimeSpanType accepts only
 * boxed TimeSpan values, copies them by ticks and gives a zero-length default. It refuses stream
 * input and output, so TimeSpanOfflineParameter saves its values itself as Int64 tick counts in
 * WriteData and ReadData.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Types;
using SydaRio.DtmManager.Parameter.Model.Types.Common;
using SydaRio.DtmManager.Parameter.Types.Core;
using System;
using System.IO;
using System.Linq;
namespace SydaRio.DtmManager.Parameter.Types.Offline
{
    /// <summary>
    /// This defines the offline off parameter template for the standard parameters of type TimeSpan.
    /// </summary>
    public class TimeSpanOfflineParameterTemplate : OfflineParameterTemplateBase<TimeSpanOfflineParameter>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public TimeSpanOfflineParameterTemplate()
            : base(TimeSpanOfflineParameter.ParameterTypeId)
        {
        }

        /// <summary>
        /// Create static properties for this variant of parameter type.
        /// </summary>
        protected override void CreateProperties()
        {
            base.CreateProperties();

            // A single TimeSpanType instance serves all four TimeSpan properties, while
            // DistinctValues gets its own DistinctValuesType.
            var type = new TimeSpanType();
            AddProperty((int) OfflinePropertyId.Value, null, StorageClass.Dynamic, type, null);
            AddProperty((int) OfflinePropertyId.DefaultValue, null, StorageClass.Dynamic, type, null);
            AddProperty((int) OfflinePropertyId.DistinctValues, null, StorageClass.Dynamic,
                        new DistinctValuesType(), null);
            AddProperty((int) OfflinePropertyId.MaximumValue, null, StorageClass.Dynamic, type, null);
            AddProperty((int) OfflinePropertyId.MinimumValue, null, StorageClass.Dynamic, type, null);
        }
        internal class TimeSpanType : TypeInfoBase
        {
            #region ITypeInfo Members

            /// <summary>
            /// Null and any value that is not a boxed TimeSpan both end in ArgumentException. The
            /// constraints argument is not inspected.
            /// </summary>
            public override void Validate(object value, object constraints)
            {
                if (!(value is TimeSpan))
                {
                    throw new ArgumentException("value must be null or a TimeSpan.");
                }

                // We do not have any constraints to check here
            }

            public override bool IsMutableType
            {
                get { return true; }
            }

            /// <summary>
            /// Rebuilding from Ticks gives an equal TimeSpan: 1.5 seconds, which is 15,000,000
            /// ticks, copies to 15,000,000 ticks. A value of another type fails the cast.
            /// </summary>
            public override object CreateDeepCopy(object value)
            {
                return new TimeSpan(((TimeSpan)value).Ticks);
            }

            /// <summary>
            /// Stream output always throws here. Instead, TimeSpanOfflineParameter.WriteData writes
            /// Value, MaximumValue and MinimumValue as tick counts through BinaryWriter.
            /// </summary>
            public override void WriteValueToStream(object value, Stream outStream)
            {
                throw new NotSupportedException("Writing a TimeSpan value to a stream is not supported.");
            }

            public override object ReadValueFromStream(Stream inStream)
            {
                throw new NotSupportedException("Reading a TimeSpan value from a stream is not supported.");
            }

            /// <summary>
            /// A default-constructed TimeSpan is zero ticks, equal to TimeSpan.Zero.
            /// </summary>
            public override object GetDefaultValue(object constraints)
            {
                // This will be used when instantiating a parameter of such type...
                return new TimeSpan();
            }

            #endregion
        }
    }
}
