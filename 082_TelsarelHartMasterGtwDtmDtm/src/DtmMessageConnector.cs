/*
 * Answers bus-mapping requests by describing where each mapped data property sits in the
 * system-bus data. It walks the device model's core data properties and builds a mapping entry
 * from named protocol entries for each one that has protocol info and can be read or written. It
 * then returns the list in a response tied to the request's id.
 */
using Telsarel.Core.Implementations;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Datatypes.URSystemBus;
using System.Collections.Generic;
using Telsarel.Core.DataAccess.DataModel;
using System.Linq;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.DataAccess;

namespace Telsarel.HartMasterGtwDtm.Dtm
{
    public class DtmMessageConnector : CoreDtmMessageConnector
    {
        #region Constructor

        public DtmMessageConnector(ICoreDeviceModel coreDeviceModel) : base(coreDeviceModel)
        {
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Only the request id is used from the incoming message; the mapping is rebuilt from the
        /// current core data on every call.
        /// </summary>
        protected override CoreResponseMessage HandleMessage(ICoreRequestMessage requestMessage)
        {
            List<SystemBusParameterMappingInfo> parameterMappings = new List<SystemBusParameterMappingInfo>();
            

            foreach (KeyValuePair<string, CoreDataProperty> coreDataPropertiesProperty in CoreDeviceModel.CoreData.CoreDataProperties)
            {
                // Properties without protocol info are skipped, as are those neither readable nor
                // writable.
                if (coreDataPropertiesProperty.Value.ProtocolInfo != null)
                {                    
                    if (coreDataPropertiesProperty.Value.DataItem.IsReadable ||
                        coreDataPropertiesProperty.Value.DataItem.IsWritable)
                    {
                        // Each of the five entries is looked up by name with First, which throws
                        // InvalidOperationException if the property's protocol info lacks that
                        // name; DataGroup keeps the entry value without conversion.
                        parameterMappings.Add(new SystemBusParameterMappingInfo()
                        {
                            Parameter = coreDataPropertiesProperty.Key,
                            BytePosition = (int)coreDataPropertiesProperty.Value.ProtocolInfo.CoreProtocolEntries.
                            First(k => k.Name == "BytePosition").Value.ConvertTo(typeof(int)),
                            BitLength = (byte)coreDataPropertiesProperty.Value.ProtocolInfo.CoreProtocolEntries.
                            First(k => k.Name == "BitLength").Value.ConvertTo(typeof(byte)),
                            ParameterType = coreDataPropertiesProperty.Value.Property.PropertyType,
                            DataGroup = coreDataPropertiesProperty.Value.ProtocolInfo.CoreProtocolEntries.
                            First(k => k.Name == "DataGroup").Value,
                            Offset = (byte)coreDataPropertiesProperty.Value.ProtocolInfo.CoreProtocolEntries.
                            First(k => k.Name == "Offset").Value.ConvertTo(typeof(byte)),
                            Order = (byte)coreDataPropertiesProperty.Value.ProtocolInfo.CoreProtocolEntries.
                            First(k => k.Name == "Order").Value.ConvertTo(typeof(byte)),
                        });
                    }
                }
            }

            // Replies on the bus-mapping topic, passing an empty string as the last argument.
            return new CoreResponseMessage(
                requestMessage.RequestId,
                PrivateMessageTopics.GetBusMappingInfoTopic,
                parameterMappings,
                "");
        }

        #endregion Methods
    }
}
