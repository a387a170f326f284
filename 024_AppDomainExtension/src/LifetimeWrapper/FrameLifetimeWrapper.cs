/*
 * Implements IFrame over a FrameProxy. Each of the six service properties reads the proxy once. A
 * non-null result is cast to the matching proxy class and returned in a new lifetime wrapper; a
 * null result returns null. A fresh wrapper is made on every get, and each wrapper's finalizer
 * disconnects its proxy. Holding a service object therefore puts off that proxy's Disconnect.
 */
using System;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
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
    internal class FrameLifetimeWrapper : LifetimeWrapperBase<FrameProxy>, IFrame
    {
        internal FrameLifetimeWrapper(FrameProxy proxy)
            : base(proxy)
        {
        }

        public IFrameUi FrameUi
        {
            get
            {
                // The local avoids a second proxy call between the null test and the wrap. If the
                // proxy returns anything other than a FrameUiProxy, the cast throws
                // InvalidCastException.
                var _returnValue = Proxy.FrameUi;
                if(_returnValue != null)
                {
                    return new FrameUiLifetimeWrapper((FrameUiProxy) _returnValue);
                }
                return null;
            }
        }

        public ITopology Topology
        {
            get
            {
                var _returnValue = Proxy.Topology;
                if(_returnValue != null)
                {
                    return new TopologyLifetimeWrapper((TopologyProxy) _returnValue);
                }
                return null;
            }
        }

        public ITrace Trace
        {
            get
            {
                var _returnValue = Proxy.Trace;
                if(_returnValue != null)
                {
                    return new TraceLifetimeWrapper((TraceProxy) _returnValue);
                }
                return null;
            }
        }

        public IAuditTrail AuditTrail
        {
            get
            {
                var _returnValue = Proxy.AuditTrail;
                if(_returnValue != null)
                {
                    return new AuditTrailLifetimeWrapper((AuditTrailProxy) _returnValue);
                }
                return null;
            }
        }

        public IProcessImageValidation ProcessImageValidation
        {
            get
            {
                var _returnValue = Proxy.ProcessImageValidation;
                if(_returnValue != null)
                {
                    return new ProcessImageValidationLifetimeWrapper((ProcessImageValidationProxy) _returnValue);
                }
                return null;
            }
        }

        public IPhysicalTopology PhysicalTopology
        {
            get
            {
                var _returnValue = Proxy.PhysicalTopology;
                if(_returnValue != null)
                {
                    return new PhysicalTopologyLifetimeWrapper((PhysicalTopologyProxy) _returnValue);
                }
                return null;
            }
        }

        public Version FdtVersion
        {
            get
            {
                // The version is returned as the proxy gives it; unlike the other members, nothing
                // is wrapped.
                return Proxy.FdtVersion;
            }
        }

    }
}
