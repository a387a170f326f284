using System;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.Channels;
using Cynorix.Dtm.Comparison;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Reporting;
using Cynorix.Dtm.Ui;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;
using Fdt.Frame;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Represents the interactor of type IChildDtmEvents.
    /// </summary>
    internal class ChildDtmEventsInteractor : Interactor<IChildDtmEvents>, IChildDtmEvents
    {
#region IChildDtmEvents Members

        public void AddressInfoChanged(Guid childDtmSystemTag, Guid protocolId)
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.AddressInfoChanged, childDtmSystemTag, protocolId);
        }

        public void NetworkDataInfoChanged(Guid childDtmSystemTag, Guid protocolId, FdtList<IdReference> changedNetworkDataItems)
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.NetworkDataInfoChanged, childDtmSystemTag, protocolId, changedNetworkDataItems);
        }

        public void ProcessDataInfoChanged(Guid childDtmSystemTag, Guid protocolId, FdtList<IdReference> changedIOSignalInfos)
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.ProcessDataInfoChanged, childDtmSystemTag, protocolId, changedIOSignalInfos);
        }

        public void InstanceDataInfoChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessibleData)
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.InstanceDataInfoChanged, childDtmSystemTag, changedAccessibleData);
        }

        public void InstanceDataValueChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessibleData)
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.InstanceDataValueChanged, childDtmSystemTag, changedAccessibleData);
        }

        public void DeviceDataInfoChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessibleData)
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.DeviceDataInfoChanged, childDtmSystemTag, changedAccessibleData);
        }

        public void GeneralChildDataChanged(Guid childDtmSystemTag)
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.GeneralChildDataChanged, childDtmSystemTag);
        }
#endregion
#region Interactor overrides

        protected override void AddEventHandlers()
        {

        }

        protected override void RemoveEventHandlers()
        {

        }
        #endregion
    }
}
