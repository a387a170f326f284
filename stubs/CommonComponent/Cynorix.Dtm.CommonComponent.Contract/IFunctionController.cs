// Stand-in for Cynorix.Dtm.CommonComponent.Contract.IFunctionController, an interface of the DTM component runtime (only what the parts call).
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;

namespace Cynorix.Dtm.CommonComponent.Contract
{
    public interface IFunctionController
    {
        void SetFunctions(FunctionInfo functionInfo);
        void SendUiFunctionEvent(DtmEventMessage eventMessage);
    }
}
