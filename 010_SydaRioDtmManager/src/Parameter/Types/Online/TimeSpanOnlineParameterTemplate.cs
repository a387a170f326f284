namespace SydaRio.DtmManager.Parameter.Types.Online
{
    using System;
    using SydaRio.DtmManager.Parameter.Model.Core.Common;
    using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
    using SydaRio.DtmManager.Parameter.Model.Types.Common;
    using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
    using SydaRio.DtmManager.Parameter.Model.Types;
    using SydaRio.DtmManager.Parameter.Types.Core;

    /// <summary>
    /// The template for <see cref="TimeSpanOnlineParameter"/>.
    /// </summary>
    public class TimeSpanOnlineParameterTemplate : OnlineParameterTemplateBase<TimeSpanOnlineParameter>
    {
        /// <summary>
        /// Creates an instance of the <see cref="TimeSpanOnlineParameterTemplate"/>.
        /// </summary>
        public TimeSpanOnlineParameterTemplate()
            : base(TimeSpanOnlineParameter.ParameterTypeId)
        {
        }

        /// <summary>
        /// Creates all properties of the type.
        /// </summary>
        protected override void CreateProperties()
        {
            // The base call adds the common online properties before the TimeSpan-specific ones.
            base.CreateProperties();

            // create template specific properties
            this.AddProperty(PropertyIds.Value, null, StorageClass.Dynamic, new TimeSpanType(), null);
            this.AddProperty(PropertyIds.AlternativeValue, null, StorageClass.Dynamic, new TimeSpanType(), null);
            // Unlike the numeric templates, this one registers no DisplayFormat or EditFormat.
            this.AddProperty(PropertyIds.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType(), null);
            this.AddProperty(PropertyIds.MaximumValue, null, StorageClass.Dynamic, new TimeSpanType(), null);
            this.AddProperty(PropertyIds.MinimumValue, null, StorageClass.Dynamic, new TimeSpanType(), null);
        }

        /// <summary>
        /// This nested type info gives the TimeSpan properties their validation, copy and default
        /// value.
        /// </summary>
        internal class TimeSpanType : TypeInfoBase
        {
            /// <overloads>
            /// <summary>
            /// Performs a type specific validation of data.
            /// </summary>
            /// </overloads>
            /// <summary>
            /// Performs a type specific validation of data.
            /// </summary>
            /// <param name="value">The value that should be validated.</param>
            /// <param name="constraints">
            /// The constraints that should be used for
            /// additional validation.
            /// </param>
            /// <exception cref="ArgumentException">
            /// 	<para><paramref name="value"/> is not a <see cref="TimeSpan"/>.
            /// </para>
            /// </exception>
            public override void Validate(object value, object constraints)
            {
                // The is-check is false for null, so a null value throws as well.
                if (!(value is TimeSpan))
                {
                    throw new ArgumentException("value must be null or a TimeSpan.");
                }
            }

            /// <summary>
            /// Gets a value indicating whether the type must be handled as
            /// a mutable type.
            /// </summary>
            /// <value>Returns true, if type is a mutable type. Otherwise, false.</value>
            /// <remarks>
            /// A mutable type supports the interface <see cref="ICloneable"/>
            /// or it can be cloned by Fdt.Common.ObjectUtils.Clone(object). Mutable
            /// types need to be checked before they can be set. Otherwise, an
            /// immutable type just compares a reference to check for changes.
            /// </remarks>
            public override bool IsMutableType
            {
                get
                {
                    // The type reports itself as mutable, so per the remarks a value is checked
                    // before it is set instead of being compared by reference.
                    return true;
                }
            }

            /// <overloads>
            /// <summary>
            /// Performs a type specific creation of a deep copy of some data.
            /// </summary>
            /// </overloads>
            /// <summary>
            /// Performs a type specific creation of a deep copy of some data.
            /// </summary>
            /// <param name="value">The value which should be copied.</param>
            /// <returns>A deep copy of <paramref name="value"/>.</returns>
            public override object CreateDeepCopy(object value)
            {
                // The copy is built from the tick count, so it equals the source exactly. A null
                // value fails the cast and throws.
                return new TimeSpan(((TimeSpan)value).Ticks);
            }

            /// <summary>
            /// Serializes the given value into the given stream.
            /// </summary>
            /// <param name="value">The value that should be serialized.</param>
            /// <param name="outStream">The stream into which the value should be written.</param>
            /// <exception cref="NotSupportedException">Streaming is not supported by this type.</exception>
            public override void WriteValueToStream(object value, System.IO.Stream outStream)
            {
                // Stream writing is unsupported, so any path that streams these values throws.
                throw new NotSupportedException();
            }

            /// <summary>
            /// Reads a value from the given stream and deserializes it.
            /// </summary>
            /// <param name="inStream">The stream which should be read.</param>
            /// <returns>Returns the streamed value.</returns>
            /// <exception cref="NotSupportedException">Streaming is not supported by this type.</exception>
            public override object ReadValueFromStream(System.IO.Stream inStream)
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// default(TimeSpan) is a zero duration, and the constraints are ignored.
            /// </summary>
            public override object GetDefaultValue(object constraints)
            {
                return default(TimeSpan);
            }
        }
    }
}
