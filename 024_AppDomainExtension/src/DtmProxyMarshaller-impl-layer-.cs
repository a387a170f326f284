/*
 * Wraps a real DTM proxy so it can be reached through remoteable interfaces. Scalar values, such
 * as the system tag, label and type info, go out in parameter carriers. Each sub-interface getter
 * builds a new matching marshaller around the real object's value on every read, or returns null
 * when that value is null. Dispose and GetDtmProxyRoleAccess forward to the real object, and the
 * role access result is wrapped the same way.
 */
using System;
using AppDomainExtension.Carriers.Parameter;
using Cynorix.Dtm;
using Fdt.Frame;

namespace AppDomainExtension
{
    internal partial class DtmProxyMarshaller
    {
        internal DtmProxyMarshaller(IDtmProxy realObject) : base(realObject)
        {
        }

        /// <summary>
        /// The value is read from the real object on every get; nothing is cached in this
        /// marshaller.
        /// </summary>
        public ParameterCarrier<Guid> DtmSystemTag
        {
            get { return ParameterCarrierFactory.Create<Guid>(this.RealObject.DtmSystemTag); }
        }

        public ParameterCarrier<string> DtmSystemGuiLabel
        {
            get { return ParameterCarrierFactory.Create<string>(this.RealObject.DtmSystemGuiLabel); }
        }

        public ParameterCarrier<TypeInfo> DtmType
        {
            get { return ParameterCarrierFactory.Create<TypeInfo>(this.RealObject.DtmType); }
        }

        /// <summary>
        /// A null real member yields null; otherwise a new InstanceDataMarshaller is built on each
        /// read, so callers should not rely on reference identity between reads. The getters below
        /// follow the same pattern.
        /// </summary>
        public IInstanceDataRemoteable InstanceData
        {
            get
            {
                return this.RealObject.InstanceData == null ? null : new InstanceDataMarshaller(this.RealObject.InstanceData);
            }
        }

        public IDeviceDataRemoteable DeviceData
        {
            get
            {
                return this.RealObject.DeviceData == null ? null : new DeviceDataMarshaller(this.RealObject.DeviceData);
            }
        }

        public INetworkDataRemoteable NetworkData
        {
            get
            {
                return this.RealObject.NetworkData == null ? null : new NetworkDataMarshaller(this.RealObject.NetworkData);
            }
        }

        public IProcessDataRemoteable ProcessData
        {
            get
            {
                return this.RealObject.ProcessData == null ? null : new ProcessDataMarshaller(this.RealObject.ProcessData);
            }
        }

        public IHardwareInformationRemoteable HardwareInformation
        {
            get
            {
                return this.RealObject.HardwareInformation == null ? null : new HardwareInformationMarshaller(this.RealObject.HardwareInformation);
            }
        }

        public IComparisonRemoteable Comparison
        {
            get
            {
                return this.RealObject.Comparison == null ? null : new ComparisonMarshaller(this.RealObject.Comparison);
            }
        }

        public IReportingRemoteable Reporting
        {
            get
            {
                return this.RealObject.Reporting == null ? null : new ReportingMarshaller(this.RealObject.Reporting);
            }
        }

        public IPortsRemoteable Ports
        {
            get
            {
                return this.RealObject.Ports == null ? null : new PortsMarshaller(this.RealObject.Ports);
            }
        }

        public IDtmMessagingRemoteable DtmMessaging
        {
            get { return this.RealObject.DtmMessaging == null ? null : new DtmMessagingMarshaller(this.RealObject.DtmMessaging); }
        }

        /// <summary>
        /// Disposes the real DTM proxy, not just this wrapper. Sub-marshallers handed out earlier
        /// were built around members of that same object and still hold those references.
        /// </summary>
        public void Dispose()
        {
            this.RealObject.Dispose();
        }

        public IDtmProxyRoleAccessRemoteable GetDtmProxyRoleAccess(ParameterCarrier<Guid> roleId)
        {
            // The role id is unwrapped before the real call. As in the property getters, a null
            // result is passed as null.
            var roleAccess = this.RealObject.GetDtmProxyRoleAccess(SafeGet<Guid>(roleId));
            return roleAccess == null ? null : new DtmProxyRoleAccessMarshaller(roleAccess);
        }

    }
}
