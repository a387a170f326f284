// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.Functions;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Infrastructure
{

    /// <summary>
    /// The runtime's side of a DTM's functions: keeps the menu the DTM published and hands the DTM's
    /// event messages to the user interfaces that listen.
    /// </summary>
    public class DtmFunctions : IDtmFunctions
    {
        public FunctionInfo FunctionInfo { get; private set; }

        /// <summary>Raised for each event message the DTM sends to its user interfaces.</summary>
        public event Action<FdtList<DtmEventMessage>> UiFunctionEvent;

        public void SetFunctions(FunctionInfo functionInfo)
        {
            FunctionInfo = functionInfo;
        }

        public void SendUiFunctionEvent(DtmEventMessage eventMessage)
        {
            UiFunctionEvent?.Invoke(new FdtList<DtmEventMessage>(eventMessage));
        }
    }
}
