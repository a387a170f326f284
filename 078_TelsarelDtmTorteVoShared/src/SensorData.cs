/*
 * Defines the XmlSerializer shape of the embedded sensor table: a SensorDataMapping holds
 * SensorData entries per signal type, each with temperature/parameter rows read from XML
 * attributes.
 */
namespace Telsarel.Dtm.TorteVo.Shared
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations;

    public class TemperatureParameterMapping
    {
        [XmlAttribute("Temperature")]
        public float Temperature { get; set; }


        [XmlAttribute("Parameter")]
        public float Parameter { get; set; }
    }

    public class SensorData
    {
        [XmlAttribute("SensorType")]
        public SignalTypes SensorType { get; set; }

        /// <summary>
        /// The conversions read the first and last rows and interpolate between neighbours, so each
        /// list must be non-empty and ascending.
        /// </summary>
        [XmlElement("TemperatureParameterMapping")]
        public List<TemperatureParameterMapping> temperatureParameterMappingList = new List<TemperatureParameterMapping>();
    }

    public class SensorDataMapping
    {
        [XmlElement("SensorData")]
        public List<SensorData> sensorDataList = new List<SensorData>();
    }
}
