// Stands in for the FDT 2 standard's ModuleTypeInfo (Cynorix.Dtm): a module type's description.
// lorveZa.Model.Device.Fdt tells it from the other type infos by its ModuleClassifications property.
using System.Collections.Generic;

namespace Cynorix.Dtm
{
    public class ModuleTypeInfo : TypeInfo
    {
        public List<string> ModuleClassifications { get; set; }
    }
}
