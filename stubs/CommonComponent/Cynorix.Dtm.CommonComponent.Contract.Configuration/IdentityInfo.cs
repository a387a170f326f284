// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    /// <summary>Who a DTM or device type is: id, name, vendor, version.</summary>
    public class IdentityInfo
    {
        public IdentityInfo(string id, string name, string vendor, string version)
        {
            Id = new System.Guid(id);
            Name = name;
            Vendor = vendor;
            Version = version;
        }

        public System.Guid Id { get; }

        public string Name { get; }

        public string Vendor { get; }

        public string Version { get; }
    }
}
