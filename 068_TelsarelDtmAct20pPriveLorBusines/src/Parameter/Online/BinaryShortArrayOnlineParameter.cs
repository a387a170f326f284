using System;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Model.Types.Common;
using SydaRio.DtmManager.Parameter.Types.Online;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Parameter.Online
{
    /// <summary>
    /// Parameter class for ushort array types which the Act20pPriveLor uses.
    /// </summary>
    public class BinaryShortArrayOnlineParameter : OnlineValueParameter<ushort[]>
    {
        #region Fields

        public static readonly string ParameterTypeId = "BinaryShortArrayOnlineType";

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of <see cref="BinaryShortArrayOnlineParameter"/>.
        /// </summary>
        /// <param name="valueSource">The value source to be assigned to this parameter.</param>
        public BinaryShortArrayOnlineParameter(ValueSource valueSource) : base(valueSource)
        {
            // Nothing to do
        }

        #endregion

        #region Overrides of ParameterCore

        /// <inheritdoc/>
        public override object GetValue()
        {
            return Value;
        }

        /// <inheritdoc/>
        public override void SetValue(object value)
        {
            // Only an actual ushort[] is accepted. Null throws, and so does a short[], because the
            // array type must match exactly.
            if (!(value is ushort[]))
            {
                throw new ArgumentException(@"Invalid type", "value");
            }

            // The array is stored by reference, so the caller must not modify it afterwards.
            Value = (ushort[])value;
        }

        #endregion
    }
}
