using System.IO;
using System.Runtime.Remoting.Messaging;

using Fdt;
using Cynorix.Datatypes;
using Cynorix.Datatypes.Collections;
using Fdt.UtilityClasses;
using Fdt.Frame.Storage;
using Cynorix.Dtm;
using Fdt.DeviceCommunication;
using Fdt.ModelExtension;
using Fdt.ModelExtension.Unit;
using Fdt.InformationExchange;
using Cynorix.Datatypes.Unit;
using Fdt.Parameter;
using Fdt.Diagnosis;
using Fdt.InformationExchange.Dataset;
using Cynorix.Communication;
using Fdt.Dim;
using Fdt.LogicalOperator;
using Fdt.Frame;
using Fdt.Expressions.List.DataList;
using Fdt.Expressions.StringExpressionCollection;
using AppDomainExtension;
using AppDomainExtension.Carriers.Void;
using AppDomainExtension.Carriers.Primitives;
using AppDomainExtension.UtilityClasses;
using AppDomainExtension.Proxy;
using AppDomainExtension.Marshaller;
using AppDomainExtension.Manager;
using AppDomainExtension.Carriers.Array;
using AppDomainExtension.Carriers;
using AppDomainExtension.Carriers.Interface;
using AppDomainExtension.Carriers.Parameter;

namespace AppDomainExtension
{
    /// <summary>
    /// Callee-side wrapper for a single subset, turning carriers into plain values for the real
    /// object and back.
    /// </summary>
    internal class DataSubsetMarshaller : MarshallerBase<IDataSubset>, IDataSubsetRemoteable
    {
        internal DataSubsetMarshaller(IDataSubset realObject) :
            base(realObject)
        {
        }

        public ParameterCarrier<string> Key
        {
            // Key is read-only; each read makes a new carrier from the real subset's current key.
            get { return ParameterCarrierFactory.Create(RealObject.Key); }
        }

        public ParameterCarrier<string> Descriptor
        {
            get
            {
                return ParameterCarrierFactory.Create(RealObject.Descriptor);
            }
            set
            {
                // The carrier is unwrapped before assignment, so the real object never sees a
                // carrier.
                RealObject.Descriptor = SafeGet(value);
            }
        }

        #region IRawData Members

        public ParameterCarrier<byte[]> ReadData()
        {
            // The byte array goes back to the caller inside a carrier.
            return InvokeSynchronous<byte[]>(RealObject.ReadData);
        }

        public void WriteData(ParameterCarrier<byte[]> data)
        {
            // The incoming carrier is unwrapped by the helper before WriteData runs.
            InvokeSynchronousVoid<byte[]>(RealObject.WriteData, data);
        }

        #endregion
    }
}
