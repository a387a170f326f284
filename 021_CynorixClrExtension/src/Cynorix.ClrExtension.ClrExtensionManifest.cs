using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Fdt.Deployment;

namespace Cynorix.ClrExtension
{
    /// <summary>
    /// Manifest information of a proxy implementation for the CLR
    /// </summary>
    [DataContract]
    public class ClrExtensionManifest : FdtDatatype<ClrExtensionManifest>
    {
	    /// <summary>
	    /// References to the assemblies that implement the proxy
	    /// </summary>
	    [DataMember(IsRequired = true)]
	    public AssemblyInfo ProxyAssembly { get; set; }

        /// <summary>
        /// The class name of the clr extension proxy
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ProxyClassName { get; set; }

		/// <summary>
		/// Target CLR versions which are supported by the CLR extension proxy
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Unfortunately, this is some published API.")]
		[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Unfortunately, this is some published API.")]
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", Justification = "Unfortunately, this is some published API.")]
		[DataMember(IsRequired = true)]
		public FdtList<TargetCLR> TargetCLRVersions { get; set; }

	    /// <summary>
        /// Target platforms which are supported by the CLR extension proxy
        /// </summary>
        [DataMember(IsRequired = true)]
        public TargetPlatform TargetPlatformSupport { get; set; }
    }
}
