// Stand-in for Cynorix.Dtm.Functions.ICommandFunction, an interface of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm.Functions
{
    public interface ICommandFunction
    {
    }
}
