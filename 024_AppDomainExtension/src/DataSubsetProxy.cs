/*
 * Presents a remoteable data subset as a plain IDataSubset and acts as the counterpart of
 * DataSubsetMarshaller. Getters unwrap the marshaller's carriers with SafeGet, and the Descriptor
 * setter wraps the new value in a carrier. ReadData and WriteData pass the byte array through the
 * base class's invoke helpers.
 */
using System.IO;
using System.Runtime.Remoting.Messaging;

using Fdt;
using Fdt.Frame.Storage;
using Cynorix.Dtm;
using Cynorix.Communication;
using AppDomainExtension;
using AppDomainExtension.Proxy;
using AppDomainExtension.Carriers;
using AppDomainExtension.Carriers.Parameter;

namespace AppDomainExtension
{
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
                // Each assignment sends a new carrier and nothing is cached locally, so the next
                // get reads the value back through the marshaller.
                Marshaller.Descriptor = ParameterCarrierFactory.Create(value);
            }
        }

        #region IRawData Members

        public byte[] ReadData()
        {
            return InvokeSynchronous<byte[]>(Marshaller.ReadData);
        }

        public void WriteData(byte[] data)
        {
            InvokeSynchronousVoid<byte[]>(Marshaller.WriteData, data);
        }

        #endregion
    }
}
