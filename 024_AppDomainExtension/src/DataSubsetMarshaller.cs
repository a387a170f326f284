/*
 * Exposes one IDataSubset through the remoteable interface. Property reads wrap the subset's Key
 * and Descriptor in new carriers, and a Descriptor write unwraps the incoming carrier with SafeGet
 * before storing it. ReadData and WriteData go through the base class's synchronous invoke
 * helpers, which move the byte array out of and into carriers.
 */
using System.IO;
using System.Runtime.Remoting.Messaging;

using Fdt;
using Fdt.Frame.Storage;
using Cynorix.Dtm;
using Cynorix.Communication;
using Fdt.Frame;
using AppDomainExtension;
using AppDomainExtension.Proxy;
using AppDomainExtension.Marshaller;
using AppDomainExtension.Carriers;
using AppDomainExtension.Carriers.Parameter;

namespace AppDomainExtension
{
    internal class DataSubsetMarshaller : MarshallerBase<IDataSubset>, IDataSubsetRemoteable
    {
        internal DataSubsetMarshaller(IDataSubset realObject) :
            base(realObject)
        {
        }

        public ParameterCarrier<string> Key
        {
            // Key has no setter here, so the subset's key can only be read through this wrapper.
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
                // The value is stored on the real subset at once; nothing is kept in this
                // marshaller.
                RealObject.Descriptor = SafeGet(value);
            }
        }

        #region IRawData Members

        public ParameterCarrier<byte[]> ReadData()
        {
            return InvokeSynchronous<byte[]>(RealObject.ReadData);
        }

        public void WriteData(ParameterCarrier<byte[]> data)
        {
            InvokeSynchronousVoid<byte[]>(RealObject.WriteData, data);
        }

        #endregion
    }
}
