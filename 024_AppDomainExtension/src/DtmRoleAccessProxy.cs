/*
 * Presents a role-specific view of a DTM on the caller side by forwarding each IDtmRoleAccess
 * member to an IDtmRoleAccessRemoteable marshaller. Each data or function property takes the
 * remoteable object the marshaller returns and wraps it in the corresponding proxy, or returns
 * null when the marshaller returns null. DtmProxy.GetDtmRoleAccess creates instances of this
 * class, and DtmRoleAccessMarshaller implements the interface it consumes.
 */
using System;

using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;

using AppDomainExtension.Carriers;
using AppDomainExtension.Marshaller;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Carriers.FdtProgress;
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Proxy;

namespace AppDomainExtension
{
    /// <summary>
    /// Unlike DtmProxy, this proxy keeps no state of its own and has no events, so every member is
    /// a direct pass-through to the marshaller.
    /// </summary>
    internal class DtmRoleAccessProxy : ProxyBase<IDtmRoleAccessRemoteable>, IDtmRoleAccess
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="marshaller">marshaller used by proxy instance</param>
        internal DtmRoleAccessProxy(IDtmRoleAccessRemoteable marshaller)
            : base(marshaller)
        {
        }

        /// <summary>
        /// The remote result is read once into a local and then wrapped, so every read yields a new
        /// DeviceDataProxy. The remaining getters follow the same null-preserving pattern with
        /// their own proxy types.
        /// </summary>
        public IDeviceData DeviceData
        {
            get
            {
                IDeviceDataRemoteable remote = this.Marshaller.DeviceData;
                if (remote != null)
                {
                    return new DeviceDataProxy(remote);
                }

                return null;
            }
        }

        public IInstanceData InstanceData
        {
            get
            {
                IInstanceDataRemoteable remote = this.Marshaller.InstanceData;
                if (remote != null)
                {
                    return new InstanceDataProxy(remote);
                }

                return null;
            }
        }

        public IFunction Functions
        {
            get
            {
                IFunctionRemoteable remote = this.Marshaller.Functions;
                if (remote != null)
                {
                    return new FunctionProxy(remote);
                }

                return null;
            }
        }

        public ICommandFunction CommandFunction
        {
            get
            {
                ICommandFunctionRemoteable remote = this.Marshaller.CommandFunction;
                if (remote != null)
                {
                    return new CommandFunctionProxy(remote);
                }

                return null;
            }
        }

        public INetworkData NetworkData
        {
            get
            {
                INetworkDataRemoteable remote = this.Marshaller.NetworkData;
                if (remote != null)
                {
                    return new NetworkDataProxy(remote);
                }

                return null;
            }
        }

        public IProcessData ProcessData
        {
            get
            {
                IProcessDataRemoteable remote = this.Marshaller.ProcessData;
                if (remote != null)
                {
                    return new ProcessDataProxy(remote);
                }

                return null;
            }
        }

        public IComparison Comparison
        {
            get
            {
                IComparisonRemoteable remote = this.Marshaller.Comparison;
                if (remote != null)
                {
                    return new ComparisonProxy(remote);
                }

                return null;
            }
        }

        public IReporting Reporting
        {
            get
            {
                IReportingRemoteable remote = this.Marshaller.Reporting;
                if (remote != null)
                {
                    return new ReportingProxy(remote);
                }

                return null;
            }
        }

        /// <summary>
        /// Forwards disposal to the marshaller. When that marshaller is a DtmRoleAccessMarshaller,
        /// this ends in disposing the real role access.
        /// </summary>
        public void Dispose()
        {
            this.Marshaller.Dispose();
        }
    }
}
