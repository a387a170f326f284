/*
 * Defines the abstract base for FDT technology extensions and the FDT 1.2.x variant. The base
 * carries the device id and classification and a static EnforceSerializing switch that every
 * subclass's JSON getters read; the 1.2.x class stores its DTM info and a list of identification
 * XML strings as JSON-backed pairs, deserialized lazily on read and reserialized on each JSON read
 * while the switch is on.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace lorveZa.Model.Device.Fdt
{
    /// <summary>
    /// Lists both concrete subclasses so data-contract deserialization against the abstract base
    /// can resolve them.
    /// </summary>
    [DataContract]
    [KnownType(typeof(Fdt2SpecificExtension))]
    [KnownType(typeof(Fdt12xSpecificExtension))]
    public abstract class FdtSpecificExtension : TechnologySpecificExtension
    {
        [DataMember]
        public string DeviceId { get; set; }
        /// <summary>
        /// Not a data member and only settable by subclasses; each concrete constructor sets it,
        /// and otherwise it stays at Unknown.
        /// </summary>
        public FdtVersion FdtVersion { get; protected set; }
        [DataMember]
        public virtual DeviceClassification Classifications { get; set; }

        protected FdtSpecificExtension()
        {
        }

        /// <summary>
        /// Static, so flipping it affects every instance of both versions at once; when false, each
        /// JSON getter returns its stored string without reserializing the cached object.
        /// </summary>
        [NotMapped]
        public static bool EnforceSerializing = true;
    }

    [DataContract]
    public class Fdt12xSpecificExtension : FdtSpecificExtension
    {
        [NotMapped]
        private Fdt12xDtmInfo _dtmInfo;
        [NotMapped]
        private string _dtmInfoJson;
        [NotMapped]
        private List<string> _deviceIdentificationXmls;
        [NotMapped]
        private string _deviceIdentificationXmlsJson;

        public Fdt12xSpecificExtension()
        {
            FdtVersion = FdtVersion.Fdt12x;
        }

        [DataMember]
        public virtual string ProgId { get; set; }
        [DataMember]
        public string DeviceTypeXml { get; set; }

        [NotMapped]
        public virtual Fdt12xDtmInfo DtmInfo
        {
            get
            {
                // Same lazy pattern as the 2.0 class: the cached object wins over DtmInfoJson once
                // set, so setting the JSON alone afterwards changes nothing read here.
                if (_dtmInfo == null && !string.IsNullOrEmpty(DtmInfoJson))
                {
                    _dtmInfo = JsonConvert.DeserializeObject<Fdt12xDtmInfo>(DtmInfoJson, new FixedJsonVersionConverter());
                }
                return _dtmInfo;
            }
            set { _dtmInfo = value; }
        }

        [DataMember]
        public string DtmInfoJson
        {
            get
            {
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
        public virtual List<string> DeviceIdentificationXmls
        {
            get
            {
                // A null or empty string leaves the list null rather than empty, while JSON such
                // as ["a","b"] yields a two-element list.
                if (_deviceIdentificationXmls == null && !string.IsNullOrEmpty(DeviceIdentificationXmlsJson))
                {
                    _deviceIdentificationXmls = JsonConvert.DeserializeObject<List<string>>(DeviceIdentificationXmlsJson, new FixedJsonVersionConverter());
                }
                return _deviceIdentificationXmls;
            }
            set { _deviceIdentificationXmls = value; }
        }

        [DataMember]
        public string DeviceIdentificationXmlsJson
        {
            get
            {
                if (EnforceSerializing && _deviceIdentificationXmls != null)
                {
                    _deviceIdentificationXmlsJson = JsonConvert.SerializeObject(_deviceIdentificationXmls);
                }
                return _deviceIdentificationXmlsJson;
            }
            set
            {
                _deviceIdentificationXmlsJson = value;
            }
        }
    }

    /// <summary>
    /// Plain string record; Version, Date and FdtVersion are kept as text, so nothing here checks
    /// or parses their format.
    /// </summary>
    [DataContract]
    public class Fdt12xDtmInfo
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Vendor { get; set; }
        [DataMember]
        public string ProgId { get; set; }
        [DataMember]
        public string Version { get; set; }
        [DataMember]
        public string Date { get; set; }
        [DataMember]
        public string FdtVersion { get; set; }
    }
}
