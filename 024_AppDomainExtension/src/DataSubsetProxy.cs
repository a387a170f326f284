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
using AppDomainExtension;
using AppDomainExtension.Carriers.Void;
using AppDomainExtension.Carriers.Primitives;
using AppDomainExtension.UtilityClasses;
using AppDomainExtension.Proxy;
using AppDomainExtension.Manager;
using AppDomainExtension.Carriers.Array;
using AppDomainExtension.Carriers;
using AppDomainExtension.Carriers.Interface;
using AppDomainExtension.Carriers.Parameter;

namespace AppDomainExtension
{
    /// <summary>
    /// Caller-side IDataSubset; every member is a call across the domain boundary, so nothing is
    /// cached here.
    /// </summary>
    internal class DataSubsetProxy : ProxyBase<IDataSubsetRemoteable>, IDataSubset
    {
        internal DataSubsetProxy(IDataSubsetRemoteable marshaller)
            : base(marshaller)
        {
        }

        public string Key
        {
            get
            {
                // Each read asks the marshaller again for the key.
                return SafeGet<string>(Marshaller.Key);
            }
        }

        public string Descriptor
        {
            get
            {
                return SafeGet<string>(Marshaller.Descriptor);
            }
            set
            {
                // The new descriptor goes into a carrier before crossing to the marshaller.
                Marshaller.Descriptor = ParameterCarrierFactory.Create(value);
            }
        }

        #region IRawData Members

        public byte[] ReadData()
        {
            // Unwraps the carrier the marshaller returns into a plain byte array.
            return InvokeSynchronous<byte[]>(Marshaller.ReadData);
        }

        public void WriteData(byte[] data)
        {
            // The helper wraps the array in a carrier before the remote call.
            InvokeSynchronousVoid<byte[]>(Marshaller.WriteData, data);
        }

        #endregion
    }
}
