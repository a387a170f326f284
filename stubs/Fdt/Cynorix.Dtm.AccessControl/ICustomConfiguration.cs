// Stand-in for the FDT 2 standard's Cynorix.Dtm.AccessControl.ICustomConfiguration interface: the custom
// configuration shared by device and instance custom configuration.
using System;
using Cynorix.Dtm.DataAccess;
using Fdt;

namespace Cynorix.Dtm.AccessControl
{
    public interface ICustomConfiguration
    {
        IAsyncResult BeginEnableParameters(FdtList<IdReference> accessibleDataItemIds, AsyncCallback callback, object asyncState);
        IAsyncResult BeginGetAllDataInfo(AsyncCallback callback, object asyncState);
        void EndEnableParameters(IAsyncResult asyncResult);
        DataInfo EndGetAllDataInfo(IAsyncResult asyncResult);
    }
}
