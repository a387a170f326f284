/*
 * Picks the SDO mappings out of a mapping sequence and caches that list the first time it is read.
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
                if (sdoMappings == null)
                {
                    // The source is filtered once and then cached, so later changes to it are not
                    // reflected. An empty source gives an empty collection.
                    sdoMappings = mappings.Where(mapping => mapping is SdoParameterMappingBase).ToList();
                }

                // AsReadOnly wraps the cached list, so callers cannot add or remove entries.
                return sdoMappings.AsReadOnly();
            }
        }
    }
}
