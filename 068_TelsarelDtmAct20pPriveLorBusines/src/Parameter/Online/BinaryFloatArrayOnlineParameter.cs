/*
 * Holds an online parameter whose value is a float array, with an optional display-format string.
 * It reads and writes Value through the untyped GetValue/SetValue pair and has no binary
 * serialization of its own, unlike its offline counterpart.
 */
using System;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Model.Types.Common;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Parameter.Types.Online;
using Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Parameter.Offline;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Parameter.Online
{
    public class BinaryFloatArrayOnlineParameter : OnlineValueParameter<float[]>
    {
        #region Fields
        /// <summary>
        /// BinaryFloatArrayOnlineParameterTemplate passes this key to its base, which links the
        /// template to this class.
        /// </summary>
        public static readonly string ParameterTypeId = "BinaryFloatArrayOnlineType";
        #endregion

        #region Constructors

        public BinaryFloatArrayOnlineParameter(ValueSource valueSource) : base(valueSource)
        {
            // Nothing to do
        }

        #endregion

        #region Properties
        public string DisplayFormat
        {
            get { return GetInternalValue<string>(PropertyIds.DisplayFormat); }
            set { SetValueByConstant(PropertyIds.DisplayFormat, value, true); }
        }
        #endregion

        #region Overrides of ParameterCore

        public override object GetValue()
        {
            return Value;
        }

        public override void SetValue(object value)
        {
            // Rejects anything but a float[], including null, with ArgumentException.
            if (!(value is float[]))
                throw new ArgumentException(@"Invalid type", "value");

            Value = (float[])value;
        }

        #endregion
    }
}
