// Stand-in for Fdt.Frame.ITopology, an interface of the FDT 2 standard (only what the parts call).
using System;

namespace Fdt.Frame
{
    public interface ITopology
    {
        IAsyncResult BeginGetDtm(Guid dtmSystemTag, AsyncCallback callback, object asyncState);
        IDtmProxy EndGetDtm(IAsyncResult asyncResult);

        /// <summary>Moves a child DTM behind another one (an empty tag: to the front) in its parent's channel.</summary>
        IAsyncResult BeginRepositionChild(Guid dtmSystemTagOfChildToReposition, Guid dtmSystemTagOfNewPredecessor, AsyncCallback callback, object asyncState);
        void EndRepositionChild(IAsyncResult asyncResult);
    }
}
