/*
 * Extends the base UI mapping for parameters that carry property 100 or 14. When building control
 * data, property 100 read as a double replaces the base serialized value. When applying a UI
 * value, property 100 is written if present, otherwise property 14. If neither property is
 * present, nothing is applied, because the base apply method is not called.
 */
using System;
using System.Globalization;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.ParameterExposure;
using SydaRio.DtmManager.DtmUiMessages;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic.ParameterExposure
{
    internal class CmUiMapper : UiMapper
    {
        private const ushort InputPropertyId = 100;
        private const ushort SourcePropertyId = 14;

        public CmUiMapper(IResourceProvider resourceProvider, CultureInfo currentUiCulture)
            : base(resourceProvider, currentUiCulture)
        {
        }

        public override ParameterUiInfo CreateControlData(ParameterCore parameter)
        {
            var parameterUiInfo = base.CreateControlData(parameter);

            // The property is read as a double, so the value the base placed in SerializedValue is
            // overwritten.
            if (parameter.HasProperty(InputPropertyId))
            {
                var value = parameter.GetProperty<double>(InputPropertyId);

                parameterUiInfo.SerializedValue.Serialize(value);
            }

            return parameterUiInfo;
        }

        public override void ApplyParameterUiValue(ParameterCore parameter, ParameterUiInfo parameterUiInfo)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException(nameof(parameter));
            }
            if (parameterUiInfo == null)
            {
                throw new ArgumentNullException(nameof(parameterUiInfo));
            }

            // Property 100 takes precedence, so a parameter that carries both properties gets only
            // 100 updated.
            if (parameter.HasProperty(InputPropertyId))
            {
                // Deserializing as object stores whatever type the serializer produces rather than
                // forcing a double.
                var value = parameterUiInfo.SerializedValue.Deserialize<object>();

                parameter.SetProperty(InputPropertyId, value);                
            } 
            else if (parameter.HasProperty(SourcePropertyId))
            {
                var value = parameterUiInfo.SerializedValue.Deserialize<object>();

                parameter.SetProperty(SourcePropertyId, value);
            }
        }
    }
}
