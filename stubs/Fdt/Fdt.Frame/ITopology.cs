// Stand-in for Fdt.Frame.ITopology, an interface of the FDT 2 standard (only what the parts call).
using System;
using Cynorix.Dtm;

namespace Fdt.Frame
{
    public interface ITopology
    {
        IAsyncResult BeginGetDtm(Guid dtmSystemTag, AsyncCallback callback, object asyncState);
        IDtmProxy EndGetDtm(IAsyncResult asyncResult);

        IAsyncResult BeginAddChild(TypeInfo dtmTypeInfo, ChannelReference destinationChannel, Guid dtmSystemTagOfNewPredecessor, AsyncCallback callback, object asyncState);
        Guid EndAddChild(IAsyncResult asyncResult);

        IAsyncResult BeginGetSupportedTypes(DtmInfo dtmInfo, ProgressCallback progress, AsyncCallback callback, object asyncState);
        FdtList<TypeInfo> EndGetSupportedTypes(IAsyncResult asyncResult);

        IAsyncResult BeginMoveChild(Guid dtmSystemTag, ChannelReference sourceChannel, ChannelReference destinationChannel, Guid dtmSystemTagOfNewPredecessor, AsyncCallback callback, object asyncState);
        void EndMoveChild(IAsyncResult asyncResult);

        IAsyncResult BeginRemoveChild(Guid dtmSystemTag, ChannelReference sourceChannel, AsyncCallback callback, object asyncState);
        void EndRemoveChild(IAsyncResult asyncResult);

        IAsyncResult BeginRepositionChild(Guid dtmSystemTagOfChildToReposition, Guid dtmSystemTagOfNewPredecessor, AsyncCallback callback, object asyncState);
        void EndRepositionChild(IAsyncResult asyncResult);

        ChildTopologyNodes GetChildNodes(ChannelReference channelReference);

        FdtList<DeviceIdentInfo> GetDeviceIdentInfo(Guid typeId, BusCategory busCategory);

        FdtList<DtmInfo> GetDtmInfoList();

        ParentTopologyNodes GetParentNodes();

        SiblingTopologyNodes GetSiblingNodes(SiblingFilter filter);
    }
}
