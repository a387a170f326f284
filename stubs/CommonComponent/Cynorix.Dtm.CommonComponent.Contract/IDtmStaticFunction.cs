// Stand-in for Cynorix.Dtm.CommonComponent.Contract.IDtmStaticFunction, an interface of the DTM component runtime (only what the parts call).
namespace Cynorix.Dtm.CommonComponent.Contract
{
    public interface IDtmStaticFunction
    {
    }
}
