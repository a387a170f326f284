// Stand-in for the FDT 2 standard's Cynorix.Dtm.Functions.ICommandFunction interface.
namespace Cynorix.Dtm.Functions
{
    public interface ICommandFunction
    {
    }
}
