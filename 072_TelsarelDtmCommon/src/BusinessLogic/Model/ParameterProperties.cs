/*
 * Pairs a parameter id with the property ids that a validation rule uses on it.
 */
using System.Collections.Generic;

namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    public class ParameterProperties
    {
        public ParameterProperties(string parameterId, IEnumerable<ushort> propertyIds)
        {
            this.PropertyIds = propertyIds;
            this.ParameterId = parameterId;
        }

        public string ParameterId { get; private set; }
        public IEnumerable<ushort> PropertyIds { get; private set; }

        public static ParameterProperties CreateValueProperty(string parameterId)
        {
            // Property 14 is the value property; the same id is used for reference rules in both
            // dataset models.
            return new ParameterProperties(parameterId, new ushort[] { 14 });
        }
    }
}
