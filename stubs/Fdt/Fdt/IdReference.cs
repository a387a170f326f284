// Stand-in for Fdt.IdReference, a class of the FDT 2 standard (only what the parts call).
namespace Fdt
{
    public class IdReference
    {
        public IdReference(string id)
        {
            Id = id;
        }

        public string Id { get; private set; }
    }
}
