/*
 * Binds one parameter id to a CANopen object through two converter delegates supplied at
 * construction. GetValue reads the parameter's current value, coerces it to T and encodes it as
 * bytes of Length. SetValue decodes received bytes back to T, stores them and clears the
 * parameter's error state. Construction throws if either converter is null, so both fields are set
 * whenever an instance exists.
 */
using System;
using System.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Types.Online;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen.BusMapping;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.ParameterMapping
{
    internal class SdoParameterMapping<T> : SdoParameterMappingBase
    {
        private ConvertToTargetType<T> convertToTargetType;
        private ConvertFromTargetType<T> convertFromTargetType;

        public SdoParameterMapping(string parameterId, ushort index, byte subindex, uint length, uint startAddress, byte encodedData, ConvertToTargetType<T> convertToTargetType1, ConvertFromTargetType<T> convertFromTargetType1)
            : base(parameterId, index, subindex, length, startAddress, encodedData)
        {
            InitializeConverter(convertToTargetType1, convertFromTargetType1);
        }

        public override byte[] GetValue(IParameterAccess parameterAccess)
        {
            CheckParameterAccessInstanz(parameterAccess);
            if (parameterAccess.GetParameter(ParameterId) is OnlineValueParameter parameter)
            {
                // Convert.ChangeType bridges the stored type and T, so an int 5 becomes 5 when T
                // is ushort; a value that does not fit T makes it throw instead.
                var value = (T)Convert.ChangeType(parameter.GetValue(), typeof(T));
                return convertFromTargetType(value, Length);
            }

            // Reached when the id is unknown or the parameter is not an OnlineValueParameter.
            throw new Fdt.FdtOperationFailedException(
                string.Format(CultureInfo.InvariantCulture, "Couldn't get the value of parameter {0}.", ParameterId));
        }

        public override void SetValue(byte[] rawData, IParameterAccess parameterAccess)
        {
#pragma warning disable CA2208 // Instantiate argument exceptions correctly
            SdoParameterMapping<T>.CheckParameterAccessInstanz(parameterAccess);
#pragma warning restore CA2208 // Instantiate argument exceptions correctly
            // Unlike GetValue, an unknown or non-online parameter is skipped here without an
            // error.
            if (parameterAccess.GetParameter(ParameterId) is OnlineValueParameter parameter)
            {
                var value = convertToTargetType(rawData);
                parameter.SetValue(value);
                // Marking the value secure and clearing ErrorInfo reverses what SetErrorInfo in
                // the base class sets after a failed transfer.
                parameter.IsInsecure = false;
                parameter.ErrorInfo = null;
            }
        }

        private static void CheckParameterAccessInstanz(IParameterAccess parameterAccess)
        {
            if (parameterAccess == null)
            {
                throw new ArgumentNullException(nameof(parameterAccess));
            }
        }

        /// <summary>
        /// Both converters are checked before either is stored, so a failure leaves no
        /// half-initialized converter pair.
        /// </summary>
        private void InitializeConverter(ConvertToTargetType<T> convertTtt, ConvertFromTargetType<T> convertFtt)
        {
            if (convertTtt == null)
            {
                throw new ArgumentNullException(nameof(convertTtt));
            }

            if (convertFtt == null)
            {
                throw new ArgumentNullException(nameof(convertFtt));
            }

            this.convertToTargetType = convertTtt;
            this.convertFromTargetType = convertFtt;
        }
    }
}
