// Stand-in for the DTM component runtime's IdentityInfo: who a DTM or device type is: id, name, vendor, version.
using System;

namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    public class IdentityInfo
    {
        public IdentityInfo(string id, string name, string vendor, string version)
        {
            Id = new Guid(id);
            Name = name;
            Vendor = vendor;
            Version = version;
        }

        public Guid Id { get; }

        public string Name { get; }

        public string Vendor { get; }

        public string Version { get; }
    }
}
