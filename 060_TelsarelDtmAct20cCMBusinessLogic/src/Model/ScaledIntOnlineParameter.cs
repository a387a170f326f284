/*
 * The online counterpart of the scaled integer parameter: an integer parameter with an extra
 * double ScaledValue, plus a template built on the online template base. The template registers
 * its base properties first. It then adds range and unit metadata, the integer value properties,
 * and finally the internal double that ScaledValue reads and writes. The parameter and the
 * template are linked only by the ParameterTypeId string.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Types;
using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Parameter.Types.Offline;
using SydaRio.DtmManager.Parameter.Types.Online;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic.Model
{
    internal class ScaledIntOnlineParameter : IntOnlineParameter
    {
        /// <summary>
        /// Forwards the value source to the integer online base without other setup.
        /// </summary>
        public ScaledIntOnlineParameter(SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy.ValueSource valueSource) : base(valueSource)
        {
        }

        /// <summary>
        /// Differs from the offline identifier, so each template is keyed by its own string.
        /// </summary>
        public static readonly string ParameterTypeId = "ScaledIntOnlineType";

        /// <summary>
        /// Gets or sets the scaled value in invariant format.
        /// </summary>
        /// <value>The scaled value in invariant format.</value>
        public double ScaledValue
        {
            get { return GetInternalValue<double>(CmPropertyIds.ScaledValue); }
            // Writes the internal double property; the template must register
            // CmPropertyIds.ScaledValue as DoubleType so that this setter and the getter above
            // have a backing property.
            set { SetInternalValue(CmPropertyIds.ScaledValue, value); }
        }
    }

    internal class ScaledIntOnlineParameterTemplate : OnlineParameterTemplateBase<ScaledIntOnlineParameter>
    {
        public ScaledIntOnlineParameterTemplate() : base(ScaledIntOnlineParameter.ParameterTypeId) { }


        protected override void CreateProperties()
        {
            // Called before the additions so the online base's own properties are registered
            // first.
            base.CreateProperties();


            // Minimum, maximum, distinct values and precision use IntType, matching the raw
            // integer Value registered below.
            AddProperty(PropertyIds.MaximumValue, null, StorageClass.Volatile, new IntType(), null);
            AddProperty(PropertyIds.MinimumValue, null, StorageClass.Volatile, new IntType(), null);
            AddProperty(PropertyIds.DistinctValues, null, StorageClass.Volatile, new DistinctValuesType(), null);
            AddProperty(CmPropertyIds.SubType, null, StorageClass.Volatile, new IntType(), null);
            AddProperty(CmPropertyIds.Precision, null, StorageClass.Volatile, new IntType(), null);
            AddProperty(PropertyIds.Unit, null, StorageClass.Volatile, new StringType(), null);
            AddProperty(CmPropertyIds.LongUnit, null, StorageClass.Volatile, new StringType(), null);

            // The value properties the integer parameter of this framework reads.
            AddProperty(PropertyIds.Value, null, StorageClass.Dynamic, new IntType(), null);
            AddProperty(PropertyIds.DefaultValue, null, StorageClass.Dynamic, new IntType(), null);
            AddProperty(PropertyIds.DisplayFormat, null, StorageClass.Dynamic, new StringType(), null);
            AddProperty(PropertyIds.EditFormat, null, StorageClass.Dynamic, new StringType(), null);

            // Internal properties
            AddProperty(CmPropertyIds.ScaledValue, null, StorageClass.Volatile, new DoubleType(), null);
        }
    }
}
