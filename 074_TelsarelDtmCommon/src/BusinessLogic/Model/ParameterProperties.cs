using System.Collections.Generic;

namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    /// <summary>
    /// Encapsultes together a ParameterID and PropertyId. The combination of these two value
    /// uniquely identfies a specific parameter property.
    /// </summary>
    public class ParameterProperties
    {
        /// <summary>
        /// Each id in PropertyIds pairs with the same ParameterId; an empty sequence yields no
        /// rules.
        /// </summary>
        public ParameterProperties(string parameterId, IEnumerable<ushort> propertyIds)
        {
            PropertyIds = propertyIds;
            ParameterId = parameterId;
        }

        public string ParameterId { get; private set; }
        public IEnumerable<ushort> PropertyIds { get; private set; }

        public static ParameterProperties CreateValueProperty(string parameterId)
        {
            // 14 is the value property.
            return new ParameterProperties(parameterId, new ushort[] { 14 });
        }
    }
}
