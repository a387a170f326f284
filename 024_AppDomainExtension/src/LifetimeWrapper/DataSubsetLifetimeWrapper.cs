/*
 * Implements IDataSubset by forwarding each member to the DataSubsetProxy held by
 * LifetimeWrapperBase: the key, the settable descriptor, and reading and writing the byte data.
 * Nothing is cached here, so every read goes to the proxy.
 */
using Fdt;
using Fdt.Frame;
using Fdt.Frame.Storage;
using AppDomainExtension.Proxy;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class DataSubsetLifetimeWrapper : LifetimeWrapperBase<DataSubsetProxy>, IDataSubset
    {
        internal DataSubsetLifetimeWrapper(DataSubsetProxy proxy)
            : base(proxy)
        {
        }

        public string Key
        {
            get
            {
                return Proxy.Key;
            }
        }

        public string Descriptor
        {
            get
            {
                return Proxy.Descriptor;
            }
            set
            {
                Proxy.Descriptor = value;
            }
        }

        public byte[] ReadData()
        {
            return Proxy.ReadData();
        }

        public void WriteData(byte[] data)
        {
            Proxy.WriteData(data);
        }
    }
}
