using System;
using System.Diagnostics.CodeAnalysis;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Ui;
using Cynorix.Dtm.Channels;
using Cynorix.Dtm.Reporting;
using Fdt.Frame.Ui;
using Fdt.Frame;
using Fdt.Frame.Storage;
using Cynorix.Communication;

namespace Cynorix.InteractionManagement.Interactors 
{
    /// <summary>
    /// Creator of the appropriate receiver.
    /// </summary>
    [SuppressMessage ("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode")]
    [SuppressMessage ("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    internal static class InteractorFactory 
    {
        /// <summary>
        /// Returns an interactor.
        /// </summary>
        /// <param name="actualObject">Receiver object.</param>
        /// <param name="fdtInterface">Information about the ojbect type.</param>
        /// <param name="infrastructureService">Infrastructure service.</param>
        /// <param name="parent">Parent of created interactor.</param>
        /// <returns>Created interactor.</returns>
        [SuppressMessage ("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage ("Microsoft.Maintainability", "CA1505:AvoidUnmantainableCode")]
        [SuppressMessage ("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        [SuppressMessage ("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public static InteractorBase CreateInteractor(object actualObject, Type fdtInterface, IInfrastructureService infrastructureService, InteractorBase parent) 
        {
            // The type is matched by exact identity, never by assignability, so a derived or
            // combined interface gets no interactor unless it has its own branch. Each branch
            // creates the interactor first and only then calls Initialize, which receives the
            // wrapped object, the infrastructure and the parent.
            if (fdtInterface == typeof(IApplicationSpecificActions)) 
            {
                ApplicationSpecificActionsInteractor interactor = new ApplicationSpecificActionsInteractor();
                // This cast throws InvalidCastException when actualObject does not implement the
                // interface named by fdtInterface. When actualObject is null, the cast passes and
                // null reaches Initialize.
                interactor.Initialize((IApplicationSpecificActions) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IAuditTrail)) 
            {
                AuditTrailInteractor interactor = new AuditTrailInteractor();
                interactor.Initialize((IAuditTrail) actualObject, infrastructureService, parent);
                return interactor;
            }
            // The branches test distinct types, so their order has no effect on the result. A new
            // interface needs both a branch here and an interactor class; without them, the call
            // ends in the ArgumentException below.
            if (fdtInterface == typeof(IChannels))
            {
                ChannelsInteractor interactor = new ChannelsInteractor();
                interactor.Initialize((IChannels)actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IChildDtmEvents)) 
            {
                ChildDtmEventsInteractor interactor = new ChildDtmEventsInteractor();
                interactor.Initialize((IChildDtmEvents) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(ICommandFunction)) 
            {
                CommandFunctionInteractor interactor = new CommandFunctionInteractor();
                interactor.Initialize((ICommandFunction) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(ICommunicationChannel)) 
            {
                CommunicationChannelInteractor interactor = new CommunicationChannelInteractor();
                interactor.Initialize((ICommunicationChannel) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(ICommunicationChannelProxy)) 
            {
                CommunicationChannelProxyInteractor interactor = new CommunicationChannelProxyInteractor();
                interactor.Initialize((ICommunicationChannelProxy) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(ICommunication)) 
            {
                CommunicationInteractor interactor = new CommunicationInteractor();
                interactor.Initialize((ICommunication) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IComparison)) 
            {
                ComparisonInteractor interactor = new ComparisonInteractor();
                interactor.Initialize((IComparison) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IDataset)) 
            {
                DatasetInteractor interactor = new DatasetInteractor();
                interactor.Initialize((IDataset) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IDataSubsetDictionary)) 
            {
                DataSubsetDictionaryInteractor interactor = new DataSubsetDictionaryInteractor();
                interactor.Initialize((IDataSubsetDictionary) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IDataSubset)) 
            {
                DataSubsetInteractor interactor = new DataSubsetInteractor();
                interactor.Initialize((IDataSubset) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IDeviceCustomConfiguration)) 
            {
                DeviceCustomConfigurationInteractor interactor = new DeviceCustomConfigurationInteractor();
                interactor.Initialize((IDeviceCustomConfiguration) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IDeviceData)) 
            {
                DeviceDataInteractor interactor = new DeviceDataInteractor();
                interactor.Initialize((IDeviceData) actualObject, infrastructureService, parent);
                return interactor;
            }
            // IDtm and IDtmProxy are separate branches with separate interactors. Passing the
            // proxy interface never yields a DtmInteractor.
            if (fdtInterface == typeof(IDtm)) 
            {
                DtmInteractor interactor = new DtmInteractor();
                interactor.Initialize((IDtm) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IDtmInfoBuilder)) 
            {
                DtmInfoBuilderInteractor interactor = new DtmInfoBuilderInteractor();
                interactor.Initialize((IDtmInfoBuilder) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IDtmInformation)) 
            {
                DtmInformationInteractor interactor = new DtmInformationInteractor();
                interactor.Initialize((IDtmInformation) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IDtmMessaging)) 
            {
                DtmMessagingInteractor interactor = new DtmMessagingInteractor();
                interactor.Initialize((IDtmMessaging) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IDtmProxy)) 
            {
                DtmProxyInteractor interactor = new DtmProxyInteractor();
                interactor.Initialize((IDtmProxy) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IDtmProxyRoleAccess)) 
            {
                DtmProxyRoleAccessInteractor interactor = new DtmProxyRoleAccessInteractor();
                interactor.Initialize((IDtmProxyRoleAccess) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IDtmRoleAccess)) 
            {
                DtmRoleAccessInteractor interactor = new DtmRoleAccessInteractor();
                interactor.Initialize((IDtmRoleAccess) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IDtmUiMessaging)) 
            {
                DtmUiMessagingInteractor interactor = new DtmUiMessagingInteractor();
                interactor.Initialize((IDtmUiMessaging) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IFrame)) 
            {
                FrameInteractor interactor = new FrameInteractor();
                interactor.Initialize((IFrame) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IFrameUi)) 
            {
                return CreateFrameUiInteractor(actualObject, infrastructureService, parent);
            }
            if (fdtInterface == typeof(IFunction)) 
            {
                FunctionInteractor interactor = new FunctionInteractor();
                interactor.Initialize((IFunction) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IHardwareInformation)) 
            {
                HardwareInformationInteractor interactor = new HardwareInformationInteractor();
                interactor.Initialize((IHardwareInformation) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IInstanceCustomConfiguration)) 
            {
                InstanceCustomConfigurationInteractor interactor = new InstanceCustomConfigurationInteractor();
                interactor.Initialize((IInstanceCustomConfiguration) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IInstanceData)) 
            {
                InstanceDataInteractor interactor = new InstanceDataInteractor();
                interactor.Initialize((IInstanceData) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(INetworkData)) 
            {
                NetworkDataInteractor interactor = new NetworkDataInteractor();
                interactor.Initialize((INetworkData) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(INetworkInfoValidation)) 
            {
                NetworkInfoValidationInteractor interactor = new NetworkInfoValidationInteractor();
                interactor.Initialize((INetworkInfoValidation) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IOnlineOperation)) 
            {
                OnlineOperationInteractor interactor = new OnlineOperationInteractor();
                interactor.Initialize((IOnlineOperation) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IPhysicalTopology)) 
            {
                PhysicalTopologyInteractor interactor = new PhysicalTopologyInteractor();
                interactor.Initialize((IPhysicalTopology) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IPorts)) 
            {
                PortsInteractor interactor = new PortsInteractor();
                interactor.Initialize((IPorts) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IProcessData)) 
            {
                ProcessDataInteractor interactor = new ProcessDataInteractor();
                interactor.Initialize((IProcessData) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IProcessImage)) 
            {
                ProcessImageInteractor interactor = new ProcessImageInteractor();
                interactor.Initialize((IProcessImage) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IProcessImageValidation)) 
            {
                ProcessImageValidationInteractor interactor = new ProcessImageValidationInteractor();
                interactor.Initialize((IProcessImageValidation) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IProgressUi)) 
            {
                ProgressUiInteractor interactor = new ProgressUiInteractor();
                interactor.Initialize((IProgressUi) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IReporting)) 
            {
                ReportingInteractor interactor = new ReportingInteractor();
                interactor.Initialize((IReporting) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IScanning)) 
            {
                ScanningInteractor interactor = new ScanningInteractor();
                interactor.Initialize((IScanning) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IStandardActions)) 
            {
                StandardActionsInteractor interactor = new StandardActionsInteractor();
                interactor.Initialize((IStandardActions) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IStaticFunction)) 
            {
                StaticFunctionInteractor interactor = new StaticFunctionInteractor();
                interactor.Initialize((IStaticFunction) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(IStaticFunctionInformation)) 
            {
                StaticFunctionInformationInteractor interactor = new StaticFunctionInformationInteractor();
                interactor.Initialize((IStaticFunctionInformation) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(ISubscription)) 
            {
                SubscriptionInteractor interactor = new SubscriptionInteractor();
                interactor.Initialize((ISubscription) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(ISubTopology)) 
            {
                SubTopologyInteractor interactor = new SubTopologyInteractor();
                interactor.Initialize((ISubTopology) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(ITopology)) 
            {
                TopologyInteractor interactor = new TopologyInteractor();
                interactor.Initialize((ITopology) actualObject, infrastructureService, parent);
                return interactor;
            }
            if (fdtInterface == typeof(ITrace)) 
            {
                TraceInteractor interactor = new TraceInteractor();
                interactor.Initialize((ITrace) actualObject, infrastructureService, parent);
                return interactor;
            }
            // Reached for any interface without a branch above, including a null fdtInterface. The
            // parameter name given to the exception must match the real parameter name.
            throw new ArgumentException (InteractionManagerResource.ArgumentExceptionInteractorForRequestedInterfaceNotAvailable, "fdtInterface");
        }

        /// <summary>
        /// IFrameUi's message boxes are WPF types: the interactor is created in a method of its own, so
        /// creating the other interactors does not load WPF where it does not run (Mono).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static InteractorBase CreateFrameUiInteractor(object actualObject, IInfrastructureService infrastructureService, InteractorBase parent)
        {
            FrameUiInteractor interactor = new FrameUiInteractor();
            interactor.Initialize((IFrameUi) actualObject, infrastructureService, parent);
            return interactor;
        }
    }
}
