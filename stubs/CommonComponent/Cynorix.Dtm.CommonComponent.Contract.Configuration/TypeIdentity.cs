// Stand-in for Cynorix.Dtm.CommonComponent.Contract.Configuration.TypeIdentity, a class of the DTM component runtime (only what the parts call).
namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    public class TypeIdentity
    {
        public string Name { get; set; }
        public string Vendor { get; set; }
    }
}
