/*
 * Immutable record of which property of which parameter changed, paired with the source of the new
 * value.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;

namespace SydaRio.DtmManager.Parameter.Model.Parameters
{
    public class PropertyChangedInfo
    {
        public PropertyChangedInfo(Parameters.Parameter.ParameterCore parameter, int propertyId, ValueSource valueSource)
        {
            this.PropertyId = propertyId;
            this.Parameter = parameter;
            this.ValueSource = valueSource;
        }

        public Parameters.Parameter.ParameterCore Parameter { get; private set; }

        public int PropertyId { get; private set; }

        public ValueSource ValueSource { get; private set; }
    }
}
