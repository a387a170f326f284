/*
 * Holds FDT 2.0 device data as three object/JSON pairs: DTM info, type info and identity info.
 * Only the JSON strings are data members; each object property lazily deserializes its JSON on
 * first read and caches the result, while each JSON getter reserializes the cached object when the
 * shared EnforceSerializing flag is set. So a value set as an object reaches storage through its
 * JSON getter, and a value loaded as JSON becomes an object on first access.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Cynorix.Dtm;
using Newtonsoft.Json;

namespace lorveZa.Model.Device.Fdt
{
    [DataContract]
    public class Fdt2SpecificExtension : FdtSpecificExtension
    {
        [NotMapped]
        private DtmInfo _dtmInfo;
        [NotMapped]
        private string _dtmInfoJson;
        [NotMapped]
        private global::Cynorix.Dtm.TypeInfo _typeInfo;
        [NotMapped]
        private string _typeInfoJson;
        [NotMapped]
        private DeviceIdentInfo _identInfo;
        [NotMapped]
        private string _identInfoJson;

        /// <summary>
        /// Stamps the version here because FdtVersion has only a protected setter and is not a data
        /// member.
        /// </summary>
        public Fdt2SpecificExtension()
        {
            FdtVersion = FdtVersion.Fdt200;
        }

        [NotMapped]
        public DtmInfo DtmInfo
        {
            get
            {
                // Deserializes only while nothing is cached; once an object is held, later writes
                // to DtmInfoJson are not reflected here until DtmInfo is set to null.
                if (_dtmInfo == null && !string.IsNullOrEmpty(DtmInfoJson))
                {
                    _dtmInfo = JsonConvert.DeserializeObject<DtmInfo>(DtmInfoJson, new FixedJsonVersionConverter());
                }
                return _dtmInfo;
            }
            set
            {
                _dtmInfo = value;
            }
        }

        [DataMember]
        public string DtmInfoJson
        {
            get
            {
                // With EnforceSerializing false this returns whatever string was last stored, even
                // if DtmInfo was changed since.
                if (EnforceSerializing && _dtmInfo != null)
                {
                    _dtmInfoJson = JsonConvert.SerializeObject(_dtmInfo);
                }
                return _dtmInfoJson;
            }
            set
            {
                _dtmInfoJson = value;
            }
        }

        [NotMapped]
        public global::Cynorix.Dtm.TypeInfo TypeInfo
        {
            get
            {
                if (_typeInfo == null && !string.IsNullOrEmpty(TypeInfoJson))
                {
                    // Picks the concrete type by plain substring search over the whole JSON, in
                    // this order: a string containing DeviceClassifications becomes a
                    // DeviceTypeInfo even if it also contains ModuleClassifications, and one with
                    // only ModuleClassifications becomes a ModuleTypeInfo.
                    if (TypeInfoJson.Contains("DeviceClassifications"))
                    {
                        _typeInfo = JsonConvert.DeserializeObject<DeviceTypeInfo>(TypeInfoJson, new FixedJsonVersionConverter());
                    }
                    else if (TypeInfoJson.Contains("ModuleClassifications"))
                    {
                        _typeInfo = JsonConvert.DeserializeObject<ModuleTypeInfo>(TypeInfoJson, new FixedJsonVersionConverter());
                    }
                    else
                    {
                        // Any other non-empty JSON, for example one with neither key, falls back
                        // to BlockTypeInfo.
                        _typeInfo = JsonConvert.DeserializeObject<BlockTypeInfo>(TypeInfoJson, new FixedJsonVersionConverter());
                    }
                }
                return _typeInfo;
            }
            set
            {
                _typeInfo = value;
            }
        }

        [DataMember]
        public string TypeInfoJson
        {
            get
            {
                if (EnforceSerializing && _typeInfo != null)
                {
                    _typeInfoJson = JsonConvert.SerializeObject(_typeInfo);
                }
                return _typeInfoJson;
            }
            set
            {
                _typeInfoJson = value;
            }
        }

        [NotMapped]
        public DeviceIdentInfo IdentInfo
        {
            get
            {
                if (_identInfo == null && !string.IsNullOrEmpty(IdentInfoJson))
                {
                    _identInfo = JsonConvert.DeserializeObject<DeviceIdentInfo>(IdentInfoJson, new FixedJsonVersionConverter());
                }
                return _identInfo;
            }
            set
            {
                _identInfo = value;
            }
        }

        [DataMember]
        public string IdentInfoJson
        {
            get
            {
                if (EnforceSerializing && _identInfo != null)
                {
                    _identInfoJson = JsonConvert.SerializeObject(_identInfo);
                }
                return _identInfoJson;
            }
            set
            {
                _identInfoJson = value;
            }
        }
    }

    [DataContract]
    public class Fdt2DtmInfo
    {
    }
}
