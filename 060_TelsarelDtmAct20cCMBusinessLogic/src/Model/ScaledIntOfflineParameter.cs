#region using

using SydaRio.DtmManager.Parameter.Model.Contract.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Types;
using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Parameter.Types.Offline;

#endregion

namespace Telsarel.Dtm.Act20cCM.BusinessLogic.Model
{
    /// <summary>
    /// Integer offline parameter that also carries a double scaled value next to the raw integer
    /// held by the base class.
    /// </summary>
    internal class ScaledIntOfflineParameter : IntOfflineParameter
    {
        /// <summary>
        /// Type id that ties this parameter class to ScaledIntOfflineParameterTemplate; both sides
        /// read this one field, so changing it keeps them matched.
        /// </summary>
        public static readonly string ParameterTypeId = "ScaledIntOfflineType";

        /// <summary>
        /// Gets or sets the scaled value in invariant format.
        /// </summary>
        /// <value>The scaled value in invariant format.</value>
        public double ScaledValue
        {
            // The scaled value is an internal property, so it is registered by the template and
            // must exist before this getter is used.
            get { return GetInternalValue<double>(PropertyIds.ScaledValue); }
            set { SetInternalValue(PropertyIds.ScaledValue, value); }
        }
    }

    /// <summary>
    /// Template that declares the properties a ScaledIntOfflineParameter instance can hold.
    /// </summary>
    internal class ScaledIntOfflineParameterTemplate : OfflineParameterTemplateBase<ScaledIntOfflineParameter>
    {
        public ScaledIntOfflineParameterTemplate() : base(ScaledIntOfflineParameter.ParameterTypeId) { }


        protected override void CreateProperties()
        {
            // Base properties are created first so the range, unit and scaled value properties
            // extend them.
            base.CreateProperties();


            // Limits, distinct values, subtype, precision and units are volatile and start as
            // null, so they must be filled in at run time before use.
            AddProperty(PropertyIds.Max, (object)null, StorageClass.Volatile, new IntType(), (object)null);
            AddProperty(PropertyIds.Min, (object)null, StorageClass.Volatile, new IntType(), (object)null);
            AddProperty(PropertyIds.DistinctValues, (object)null, StorageClass.Volatile, new DistinctValuesType(), (object)null);
            AddProperty(PropertyIds.SubType, (object)null, StorageClass.Volatile, new IntType(), (object)null);
            AddProperty(PropertyIds.Precision, (object)null, StorageClass.Volatile, new IntType(), (object)null);
            AddProperty(PropertyIds.Unit, (object)null, StorageClass.Volatile, new StringType(), (object)null);
            AddProperty(PropertyIds.LongUnit, (object)null, StorageClass.Volatile, new StringType(), (object)null);

            //Internal properties
            AddProperty(PropertyIds.ScaledValue, (object)null, StorageClass.Volatile, new DoubleType(), (object)null);
        }
    }
}
