// Stand-in for Fdt.Frame.ITopology, an interface of the FDT 2 standard (only what the parts call).
using System;

namespace Fdt.Frame
{
    public interface ITopology
    {
        IAsyncResult BeginGetDtm(Guid dtmSystemTag, AsyncCallback callback, object asyncState);
        IDtmProxy EndGetDtm(IAsyncResult asyncResult);
    }
}
