/*
 * Implements IDtmProxyRoleAccess over a DtmProxyRoleAccessProxy. Each of the six data and service
 * properties reads the proxy member once. A non-null result is cast to the matching proxy class
 * and wrapped in a new lifetime wrapper; a null result returns null. Because a new wrapper is
 * built on every get, two reads compared by reference are different objects.
 */
using System;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Fdt.Frame;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;
using AppDomainExtension.Proxy;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Ui;
using Cynorix.ClrExtension;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class DtmProxyRoleAccessLifetimeWrapper : LifetimeWrapperBase<DtmProxyRoleAccessProxy>, IDtmProxyRoleAccess
    {
        internal DtmProxyRoleAccessLifetimeWrapper(DtmProxyRoleAccessProxy proxy)
            : base(proxy)
        {
        }

        public IDeviceData DeviceData
        {
            get
            {
                // The value is read into a local so the proxy is queried once for both the null
                // test and the wrap. Each cast assumes the matching proxy type, and any other type
                // throws InvalidCastException.
                var _returnValue = Proxy.DeviceData;
                if(_returnValue != null)
                {
                    return new DeviceDataLifetimeWrapper((DeviceDataProxy) _returnValue);
                }
                return null;
            }
        }

        public IInstanceData InstanceData
        {
            get
            {
                var _returnValue = Proxy.InstanceData;
                if(_returnValue != null)
                {
                    return new InstanceDataLifetimeWrapper((InstanceDataProxy) _returnValue);
                }
                return null;
            }
        }

        public INetworkData NetworkData
        {
            get
            {
                var _returnValue = Proxy.NetworkData;
                if(_returnValue != null)
                {
                    return new NetworkDataLifetimeWrapper((NetworkDataProxy) _returnValue);
                }
                return null;
            }
        }

        public IProcessData ProcessData
        {
            get
            {
                var _returnValue = Proxy.ProcessData;
                if(_returnValue != null)
                {
                    return new ProcessDataLifetimeWrapper((ProcessDataProxy) _returnValue);
                }
                return null;
            }
        }

        public IComparison Comparison
        {
            get
            {
                var _returnValue = Proxy.Comparison;
                if(_returnValue != null)
                {
                    return new ComparisonLifetimeWrapper((ComparisonProxy) _returnValue);
                }
                return null;
            }
        }

        public IReporting Reporting
        {
            get
            {
                var _returnValue = Proxy.Reporting;
                if(_returnValue != null)
                {
                    return new ReportingLifetimeWrapper((ReportingProxy) _returnValue);
                }
                return null;
            }
        }

        /// <summary>
        /// Dispose goes straight to the proxy, and the inherited finalizer still calls Disconnect
        /// on that proxy when this wrapper is collected.
        /// </summary>
        public void Dispose()
        {
            Proxy.Dispose();
        }
    }
}
