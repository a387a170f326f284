/*
 * Exposes a role-specific DtmRoleAccessProxy as an IDtmRoleAccess. Each sub-interface property
 * reads the proxy's object and, if it is non-null, puts the matching lifetime wrapper around it. A
 * null stays null. Every read builds a new wrapper, so wrappers from separate reads share no
 * state, such as event handlers. Dispose only passes through to the proxy.
 */
using Fdt;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class DtmRoleAccessLifetimeWrapper : LifetimeWrapperBase<DtmRoleAccessProxy>, Cynorix.Dtm.IDtmRoleAccess
    {
        internal DtmRoleAccessLifetimeWrapper(DtmRoleAccessProxy proxy)
            : base(proxy)
        {
        }

        public Cynorix.Dtm.DataAccess.IDeviceData DeviceData
        {
            get
            {
                // Wrap-or-null pattern. A non-null result is cast to DeviceDataProxy, and that
                // cast throws InvalidCastException for any other type.
                var value = this.Proxy.DeviceData;
                return value != null ? new DeviceDataLifetimeWrapper((DeviceDataProxy)value) : null;
            }
        }

        public Cynorix.Dtm.DataAccess.IInstanceData InstanceData
        {
            get
            {
                var value = this.Proxy.InstanceData;
                return value != null ? new InstanceDataLifetimeWrapper((InstanceDataProxy)value) : null;
            }
        }

        public Cynorix.Dtm.Functions.IFunction Functions
        {
            get
            {
                var value = this.Proxy.Functions;
                // Each FunctionLifetimeWrapper returned here keeps its own FunctionsChanged
                // subscribers, apart from those of earlier reads.
                return value != null ? new FunctionLifetimeWrapper((FunctionProxy)value) : null;
            }
        }

        public Cynorix.Dtm.Functions.ICommandFunction CommandFunction
        {
            get
            {
                var value = this.Proxy.CommandFunction;
                return value != null ? new CommandFunctionLifetimeWrapper((CommandFunctionProxy)value) : null;
            }
        }

        public Cynorix.Dtm.Network.INetworkData NetworkData
        {
            get
            {
                var value = this.Proxy.NetworkData;
                return value != null ? new NetworkDataLifetimeWrapper((NetworkDataProxy)value) : null;
            }
        }

        public Cynorix.Dtm.IO.IProcessData ProcessData
        {
            get
            {
                // Each read yields a new ProcessDataLifetimeWrapper, and its ProcessDataChanged
                // handlers belong to that instance alone.
                var value = this.Proxy.ProcessData;
                return value != null ? new ProcessDataLifetimeWrapper((ProcessDataProxy)value) : null;
            }
        }

        public Cynorix.Dtm.IComparison Comparison
        {
            get
            {
                var value = this.Proxy.Comparison;
                return value != null ? new ComparisonLifetimeWrapper((ComparisonProxy)value) : null;
            }
        }

        public Cynorix.Dtm.IReporting Reporting
        {
            get
            {
                var value = this.Proxy.Reporting;
                return value != null ? new ReportingLifetimeWrapper((ReportingProxy)value) : null;
            }
        }

        /// <summary>
        /// Unlike DtmLifetimeWrapper, this Dispose raises no Disposed event. It only disposes the
        /// proxy.
        /// </summary>
        public void Dispose()
        {
            this.Proxy.Dispose();
        }
    }
}
