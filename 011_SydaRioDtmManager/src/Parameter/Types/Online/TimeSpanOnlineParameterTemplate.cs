/*
 * Declares the stored property slots of the TimeSpan online parameter with dynamic storage: value,
 * default value, distinct values, maximum and minimum. Every slot except distinct values uses the
 * nested TimeSpanType. That type accepts only TimeSpan values, copies them by tick count and
 * defaults to a zero duration. Its stream reading and writing throw NotSupportedException.
 */
using System;
using System.IO;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Model.Types.Common;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
    public class TimeSpanOnlineParameterTemplate : OnlineParameterTemplateBase<TimeSpanOnlineParameter>
    {
        public TimeSpanOnlineParameterTemplate()
            : base(TimeSpanOnlineParameter.ParameterTypeId)
        {
        }
        #region protected override void CreateProperties()

        protected override void CreateProperties()
        {
            // Base slots are created first, then the TimeSpan-specific ones.
            base.CreateProperties();

            AddProperty(
                OnlineParameterProperties.Value, null, StorageClass.Dynamic, new TimeSpanType(), null
                );

            AddProperty(
                OnlineParameterProperties.DefaultValue, null, StorageClass.Dynamic, new TimeSpanType(), null
                );

            AddProperty(
                OnlineParameterProperties.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType(), null
                );


            // These slots back MaximumValue and MinimumValue in TimeSpanOnlineParameter, which its
            // range check reads.
            AddProperty(
                OnlineParameterProperties.MaximumValue, null, StorageClass.Dynamic, new TimeSpanType(), null
                );

            AddProperty(
                OnlineParameterProperties.MinimumValue, null, StorageClass.Dynamic, new TimeSpanType(), null
                );
        }
        #endregion
        #region internal class TimeSpanType : TypeInfoBase

        /// <summary>
        /// Supplies the validation, copy and default rules for the TimeSpan slots.
        /// </summary>
        internal class TimeSpanType : TypeInfoBase
        {
            /// <summary>
            /// Any value that is not a boxed TimeSpan throws ArgumentException. The constraints
            /// argument is not used.
            /// </summary>
            public override void Validate(object value, object constraints)
            {
                if (!(value is TimeSpan))
                    throw new ArgumentException("value must be null or a TimeSpan.");
            }
            #region public override bool IsMutableType

            public override bool IsMutableType
            {
                get { return true; }
            }
            #endregion

            public override object CreateDeepCopy(object value)
            {
                // Rebuilding from Ticks yields an equal TimeSpan.
                return new TimeSpan(((TimeSpan)value).Ticks);
            }

            public override void WriteValueToStream(object value, Stream outStream)
            {
                throw new NotSupportedException();
            }

            public override object ReadValueFromStream(Stream inStream)
            {
                throw new NotSupportedException();
            }

            public override object GetDefaultValue(object constraints)
            {
                // A parameterless TimeSpan is a zero duration.
                return new TimeSpan();
            }
        }
        #endregion
    }
}
