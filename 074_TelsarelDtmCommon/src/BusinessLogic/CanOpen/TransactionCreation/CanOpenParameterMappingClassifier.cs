/*
 * Narrows a set of parameter mappings to the ones that are SDO mappings, so that SDO requests can
 * be built from them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen.ParameterMapping;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.TransactionCreation
{
    internal class CanOpenParameterMappingClassifier
    {
        private readonly IEnumerable<CanOpenParameterMappingBase> mappings;
        private List<CanOpenParameterMappingBase> sdoMappings;

        public CanOpenParameterMappingClassifier(IEnumerable<CanOpenParameterMappingBase> mappings)
        {
            if (mappings == null)
            {
                throw new ArgumentNullException("mappings");
            }

            this.mappings = mappings;
        }

        public ReadOnlyCollection<CanOpenParameterMappingBase> SdoParameterMappings
        {
            get
            {
                // The filter runs once, on first access, and its result is cached, so later
                // changes to the source enumerable are not picked up. Each access returns a new
                // read-only wrapper over the same list.
                if (sdoMappings == null)
                {
                    sdoMappings = mappings.Where(
                            mapping => mapping is SdoParameterMappingBase).ToList();
                }
                return sdoMappings.AsReadOnly();
            }
        }
    }
}
