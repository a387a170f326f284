// Stand-in for the FDT 2 standard's Fdt.Frame.ITopology interface.
using System;
using Cynorix.Communication;
using Cynorix.Dtm;
using Fdt;

namespace Fdt.Frame
{
    public interface ITopology
    {
        IAsyncResult BeginAddChild(TypeInfo dtmTypeInfo, ChannelReference destinationChannel, Guid dtmSystemTagOfNewPredecessor, AsyncCallback callback, Object asyncState);
        IAsyncResult BeginGetDtm(Guid dtmSystemTag, AsyncCallback callback, Object asyncState);
        IAsyncResult BeginGetSupportedTypes(DtmInfo dtmInfo, ProgressCallback progress, AsyncCallback callback, Object asyncState);
        IAsyncResult BeginMoveChild(Guid dtmSystemTag, ChannelReference sourceChannel, ChannelReference destinationChannel, Guid dtmSystemTagOfNewPredecessor, AsyncCallback callback, Object asyncState);
        IAsyncResult BeginRemoveChild(Guid dtmSystemTag, ChannelReference sourceChannel, AsyncCallback callback, Object asyncState);
        IAsyncResult BeginRepositionChild(Guid dtmSystemTagOfChildtoReposition, Guid dtmSystemTagOfNewPredecessor, AsyncCallback callback, Object asyncState);
        Guid EndAddChild(IAsyncResult asyncResult);
        IDtmProxy EndGetDtm(IAsyncResult asyncResult);
        FdtList<TypeInfo> EndGetSupportedTypes(IAsyncResult asyncResult);
        void EndMoveChild(IAsyncResult asyncResult);
        void EndRemoveChild(IAsyncResult asyncResult);
        void EndRepositionChild(IAsyncResult asyncResult);
        ChildTopologyNodes GetChildNodes(ChannelReference channelReference);
        FdtList<DeviceIdentInfo> GetDeviceIdentInfo(Guid typeId, BusCategory busCategory);
        FdtList<DtmInfo> GetDtmInfoList();
        ParentTopologyNodes GetParentNodes();
        SiblingTopologyNodes GetSiblingNodes(SiblingFilter filter);
    }
}
