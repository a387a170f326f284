// Stand-in for the FDT 2 standard's Cynorix.Dtm.Functions.IStaticFunction interface.
namespace Cynorix.Dtm.Functions
{
    public interface IStaticFunction
    {
    }
}
