/*
 * Wraps a real IDtmRoleAccess so that its data, function, network, comparison and reporting
 * interfaces can be handed across as remoteable marshallers. Each getter checks the real object's
 * property and, if it is not null, wraps it in the matching marshaller. A null property passes
 * through as null, and DtmRoleAccessProxy turns that back into null. Dispose is forwarded to the
 * real object.
 */
using System;

using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;

using AppDomainExtension.Marshaller;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.FdtProgress;
using AppDomainExtension.Carriers.AsyncCallback;

namespace AppDomainExtension
{
    /// <summary>
    /// The constructor passes realObject to MarshallerBase, and every member below reads through
    /// RealObject.
    /// </summary>
    internal class DtmRoleAccessMarshaller : MarshallerBase<IDtmRoleAccess>, IDtmRoleAccessRemoteable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        internal DtmRoleAccessMarshaller(IDtmRoleAccess realObject)
            : base(realObject)
        {
        }

        /// <summary>
        /// The real property is read twice, once for the null check and once for the wrapper, and a
        /// new DeviceDataMarshaller is built on every read. The other seven getters work the same
        /// way with their own marshaller types.
        /// </summary>
        public IDeviceDataRemoteable DeviceData
        {
            get
            {
                if (this.RealObject.DeviceData != null)
                {
                    return new DeviceDataMarshaller(this.RealObject.DeviceData);
                }

                return null;
            }
        }

        public IInstanceDataRemoteable InstanceData
        {
            get
            {
                if (this.RealObject.InstanceData != null)
                {
                    return new InstanceDataMarshaller(this.RealObject.InstanceData);
                }

                return null;
            }
        }

        public IFunctionRemoteable Functions
        {
            get
            {
                if (this.RealObject.Functions != null)
                {
                    return new FunctionMarshaller(this.RealObject.Functions);
                }

                return null;
            }
        }

        public ICommandFunctionRemoteable CommandFunction
        {
            get
            {
                if (this.RealObject.CommandFunction != null)
                {
                    return new CommandFunctionMarshaller(this.RealObject.CommandFunction);
                }

                return null;
            }
        }

        public INetworkDataRemoteable NetworkData
        {
            get
            {
                if (this.RealObject.NetworkData != null)
                {
                    return new NetworkDataMarshaller(this.RealObject.NetworkData);
                }

                return null;
            }
        }

        public IProcessDataRemoteable ProcessData
        {
            get
            {
                if (this.RealObject.ProcessData != null)
                {
                    return new ProcessDataMarshaller(this.RealObject.ProcessData);
                }

                return null;
            }
        }

        public IComparisonRemoteable Comparison
        {
            get
            {
                if (this.RealObject.Comparison != null)
                {
                    return new ComparisonMarshaller(this.RealObject.Comparison);
                }

                return null;
            }
        }

        public IReportingRemoteable Reporting
        {
            get
            {
                if (this.RealObject.Reporting != null)
                {
                    return new ReportingMarshaller(this.RealObject.Reporting);
                }

                return null;
            }
        }

        /// <summary>
        /// Disposes the wrapped role access itself, not the marshallers handed out by the getters
        /// above.
        /// </summary>
        public void Dispose()
        {
            this.RealObject.Dispose();
        }
    }
}
