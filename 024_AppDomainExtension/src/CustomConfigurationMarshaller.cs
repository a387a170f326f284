/*
 * Forwards the asynchronous custom-configuration calls across the marshaller/proxy split. Each
 * Begin/End pair in CustomConfigurationProxy passes the caller's plain arguments, callback and
 * state to the matching remoteable method through the inherited InvokeBegin, InvokeEnd and
 * InvokeEndVoid helpers. CustomConfigurationMarshaller forwards its carrier-typed calls to the
 * real ICustomConfiguration the same way. The object returned by a Begin call is what its paired
 * End call takes back. The Device and Instance classes add no members and only narrow the wrapped
 * interface type.
 */
using System;
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Marshaller;
using AppDomainExtension.Proxy;
using Fdt;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.DataAccess;

namespace AppDomainExtension
{
  internal class CustomConfigurationMarshaller : MarshallerBase<ICustomConfiguration>, ICustomConfigurationRemoteable
  {
    internal CustomConfigurationMarshaller(ICustomConfiguration realObject) : base(realObject) { }

    /// <summary>
    /// The callback arrives as a CallerAsyncCallbackHolder and the state as a carrier; the
    /// CalleAsyncResultCarrier returned here is the type EndGetAllDataInfo takes back.
    /// </summary>
    public CalleAsyncResultCarrier BeginGetAllDataInfo(CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
    {
      return InvokeBegin(RealObject.BeginGetAllDataInfo, callback, asyncState);
    }

    public ParameterCarrier<DataInfo> EndGetAllDataInfo(CalleAsyncResultCarrier asyncResult)
    {
      return InvokeEnd(RealObject.EndGetAllDataInfo, asyncResult);
    }

    public CalleAsyncResultCarrier BeginEnableParameters(ParameterCarrier<FdtList<IdReference>> accessibleDataItemIds, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
    {
      return InvokeBegin(RealObject.BeginEnableParameters, accessibleDataItemIds, callback, asyncState);
    }

    /// <summary>
    /// EndEnableParameters yields nothing, so InvokeEndVoid is used instead of InvokeEnd and no
    /// carrier is returned.
    /// </summary>
    public void EndEnableParameters(CalleAsyncResultCarrier asyncResult)
    {
      InvokeEndVoid(RealObject.EndEnableParameters, asyncResult);
    }
  }

  internal class CustomConfigurationProxy : ProxyBase<ICustomConfigurationRemoteable>, ICustomConfiguration
  {
    internal CustomConfigurationProxy(ICustomConfigurationRemoteable marshaller) : base(marshaller) { }

    public IAsyncResult BeginGetAllDataInfo(AsyncCallback callback, object asyncState)
    {
      return InvokeBegin(Marshaller.BeginGetAllDataInfo, callback, asyncState);
    }

    public DataInfo EndGetAllDataInfo(IAsyncResult asyncResult)
    {
      return InvokeEnd(Marshaller.EndGetAllDataInfo, asyncResult);
    }

    public IAsyncResult BeginEnableParameters(FdtList<IdReference> accessibleDataItemIds, AsyncCallback callback, object asyncState)
    {
      return InvokeBegin(Marshaller.BeginEnableParameters, accessibleDataItemIds, callback, asyncState);
    }

    public void EndEnableParameters(IAsyncResult asyncResult)
    {
      InvokeEndVoid(Marshaller.EndEnableParameters, asyncResult);
    }
  }


  /// <summary>
  /// Because its constructor accepts only an IDeviceCustomConfiguration, this marshaller fits where
  /// the device-specific remoteable interface is needed while reusing all forwarding methods of the
  /// base.
  /// </summary>
  internal class DeviceCustomConfigurationMarshaller : CustomConfigurationMarshaller, IDeviceCustomConfigurationRemoteable
  {
    internal DeviceCustomConfigurationMarshaller(IDeviceCustomConfiguration realObject) : base(realObject) { }
  }

  internal class DeviceCustomConfigurationProxy : CustomConfigurationProxy, IDeviceCustomConfiguration
  {
    internal DeviceCustomConfigurationProxy(IDeviceCustomConfigurationRemoteable marshaller) : base(marshaller) { }
  }

  internal class InstanceCustomConfigurationMarshaller : CustomConfigurationMarshaller, IInstanceCustomConfigurationRemoteable
  {
    internal InstanceCustomConfigurationMarshaller(IInstanceCustomConfiguration realObject) : base(realObject) { }
  }

  internal class InstanceCustomConfigurationProxy : CustomConfigurationProxy, IInstanceCustomConfiguration
  {
    internal InstanceCustomConfigurationProxy(IInstanceCustomConfigurationRemoteable marshaller) : base(marshaller) { }
  }
}
