/*
 * Operations a loader exposes: setup from a carrier-wrapped configuration, factories returning
 * remotable marshallers for UI functions, DTMs, info builders and static functions, creation of a
 * client window, and closing a UI function marshaller.
 */
namespace AppDomainExtension.ObjectLoader
{
   using System;
   using Cynorix.Dtm;
   using Fdt.Deployment;
   using AppDomainExtension.Carriers.Parameter;
   using Cynorix.InteractionManagement.Configuration;

   internal interface IAppDomainObjectLoader: IDisposable
   {
      void Initialize(ParameterCarrier<InteractionManagerConfiguration> configuration);

      IDtmUiFunctionRemoteable CreateDtmUiFunctionMarshaller(ref string dtmRootPath, ParameterCarrier<AssemblyInfo> assemblyInfo, ParameterCarrier<UiFunctionInfo> uiFunctionInfo);

      IDtmRemoteable CreateDtmMarshaller(ref string dtmRootPath, ParameterCarrier<DynamicClassReference> dtmRef);

      IDtmInfoBuilderRemoteable CreateDtmInfoBuilderMarshaller(ref string dtmRootPath, ParameterCarrier<DynamicClassReference> dtmInfoRef);

      IStaticFunctionRemoteable CreateStaticFunctionMarshaller(ref string dtmRootPath, ParameterCarrier<DynamicClassReference> staticFunctionRef);

      /// <summary>
      /// UiFunction.Show passes a control function's marshaller here and embeds the returned window
      /// handle in a HostWindow.
      /// </summary>
      IntPtr CreateClientWindow(IDtmUiControlFunctionRemoteable dtmUiControlFunction); 
      
      void Close(IDtmUiFunctionRemoteable marshaller);
   }
}
