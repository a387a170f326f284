// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;

namespace Cynorix.Dtm.CommonComponent.Contract
{

    /// <summary>The DTM's function menu and its events to open user interfaces.</summary>
    public interface IDtmFunctions
    {
        /// <summary>Publishes the DTM's function menu to the frame.</summary>
        void SetFunctions(FunctionInfo functionInfo);

        /// <summary>Sends an event message to the DTM's open user interfaces.</summary>
        void SendUiFunctionEvent(DtmEventMessage eventMessage);
    }
}
