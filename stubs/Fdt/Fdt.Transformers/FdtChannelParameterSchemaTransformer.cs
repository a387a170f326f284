// Stand-in for Fdt.Transformers.FdtChannelParameterSchemaTransformer, the Fdt.Transformers framework's base of a channel-parameter-schema transformer (only what the parts call).
using Cynorix.Dtm;
using Cynorix.Dtm.Channels;
using Cynorix.Dtm.IO;

namespace Fdt.Transformers
{
    public abstract class FdtChannelParameterSchemaTransformer : SchemaTransformer
    {
        public abstract void CreateChannelInfoFromXml(string xml, out IOSignalInfo ioSignalInfo, out CommunicationChannelItem communicationChannelInfo);

        public abstract string CreateChannelParameterXml(IOSignalInfo ioSignalInfo, CommunicationChannelItem communicationChannelInfo, DeviceTypeInfo deviceTypeInfo);
    }
}
