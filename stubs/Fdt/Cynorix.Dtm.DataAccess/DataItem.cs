// Stand-in for Cynorix.Dtm.DataAccess.DataItem, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm.DataAccess
{
    public abstract class DataItem
    {
        public DataItem(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Name { get; private set; }
        public string Id { get; private set; }
        public string Descriptor { get; set; }
    }
}
