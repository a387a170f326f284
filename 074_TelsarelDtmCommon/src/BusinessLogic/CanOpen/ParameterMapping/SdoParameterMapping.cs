/*
 * Binds one parameter to a CANopen object entry and converts its value both ways through a pair of
 * delegates supplied at construction. GetValue reads the parameter from the given access object,
 * coerces it to T and encodes it to bytes. SetValue decodes bytes to T, writes the result back,
 * then clears the parameter's insecure flag and error info. Both converters are checked for null
 * in the constructor, so the later calls invoke them without a guard.
 */
using System;
using System.Globalization;
using Fdt;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Types.Online;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen.BusMapping;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.ParameterMapping
{
    internal class SdoParameterMapping<T> : SdoParameterMappingBase
    {
        #region Fields

        private ConvertFromTargetType<T> convertFromTargetType;
        private ConvertToTargetType<T> convertToTargetType;

        #endregion Fields

        #region Constructors

        public SdoParameterMapping(string parameterId, ushort index, byte subindex, uint length, uint startAddress, byte encodedData,
            ConvertToTargetType<T> convertToTargetType1, ConvertFromTargetType<T> convertFromTargetType1)
            : base(parameterId, index, subindex, length, startAddress, encodedData)
        {
            // Throws ArgumentNullException if either converter is null, so a mapping never exists
            // without both.
            this.InitializeConverter(convertToTargetType1, convertFromTargetType1);
        }

        #endregion Constructors

        #region Methods

        public override byte[] GetValue(IParameterAccess parameterAccess)
        {
            CheckParameterAccessInstanz(parameterAccess);

            var parameter = parameterAccess.GetParameter(this.ParameterId) as OnlineValueParameter;
            if (parameter != null)
            {
                // Convert.ChangeType coerces the stored value, so an int 5 with T as byte gives 5,
                // while a value outside T's range or not convertible to T throws.
                var typedValue = (T)Convert.ChangeType(parameter.GetValue(), typeof(T));
                return this.convertFromTargetType(typedValue, this.Length);
            }

            // A missing parameter, or one that is not an OnlineValueParameter, ends the read with
            // this exception.
            throw new FdtOperationFailedException(string.Format(CultureInfo.InvariantCulture, "Couldn't get the value of parameter {0}.", this.ParameterId));
        }

        public override void SetValue(byte[] rawData, IParameterAccess parameterAccess)
        {
            CheckParameterAccessInstanz(parameterAccess);

            // Unlike GetValue, a missing or differently typed parameter is skipped here without an
            // error.
            var parameter = parameterAccess.GetParameter(this.ParameterId) as OnlineValueParameter;
            if (parameter != null)
            {
                T tValue = this.convertToTargetType(rawData);
                parameter.SetValue(tValue);
                parameter.IsInsecure = false;
                parameter.ErrorInfo = null;
            }
        }

        private static void CheckParameterAccessInstanz(IParameterAccess parameterAccess)
        {
            if (parameterAccess == null)
            {
                throw new ArgumentNullException("parameterAccess");
            }
        }

        private void InitializeConverter(ConvertToTargetType<T> convertTtt, ConvertFromTargetType<T> convertFtt)
        {
            if (convertTtt == null)
            {
                throw new ArgumentNullException("convertTtt");
            }
            if (convertFtt == null)
            {
                throw new ArgumentNullException("convertFtt");
            }
            this.convertToTargetType = convertTtt;
            this.convertFromTargetType = convertFtt;
        }

        #endregion Methods
    }
}
