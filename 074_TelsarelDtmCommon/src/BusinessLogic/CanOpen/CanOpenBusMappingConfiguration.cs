/*
 * Holds the CANopen parameter mappings a bus mapping job reads from, and can hand out the subset
 * that are SDO mappings as a separate list.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BusinessLogic.CanOpen.ParameterMapping;

    internal class CanOpenBusMappingConfiguration
    {
        public CanOpenBusMappingConfiguration(IEnumerable<CanOpenParameterMappingBase> mappings)
        {
            // A null sequence is rejected here, but an empty one is accepted.
            if (mappings == null)
            {
                throw new ArgumentNullException("mappings");
            }

            this.Mappings = mappings;
        }

        public IEnumerable<CanOpenParameterMappingBase> Mappings { get; private set; }


        public IEnumerable<CanOpenParameterMappingBase> GetMappings()
        {
            // OfType drops every entry that is not an SdoParameterMappingBase, null entries
            // included, and ToList takes a snapshot, so later changes to the source are not
            // reflected.
            return this.Mappings.OfType<SdoParameterMappingBase>().Cast<CanOpenParameterMappingBase>().ToList();
        }
    }
}
