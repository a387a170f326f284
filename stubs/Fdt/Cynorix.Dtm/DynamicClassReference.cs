// Stand-in for the FDT 2 standard's DynamicClassReference: a class name in a component assembly.
using System.Runtime.Serialization;
using Fdt;
using Fdt.Deployment;

namespace Cynorix.Dtm
{
    [DataContract]
    public class DynamicClassReference : FdtDatatype<DynamicClassReference>
    {
        public DynamicClassReference()
        {
        }

        public DynamicClassReference(AssemblyInfo assemblyInfo, string className)
        {
            AssemblyInfo = assemblyInfo;
            ClassName = className;
        }

        [DataMember(IsRequired = true)]
        public AssemblyInfo AssemblyInfo { get; set; }

        [DataMember(IsRequired = true)]
        public string ClassName { get; set; }
    }
}
