/*
 * Loads the sensor temperature tables once, from an XML resource embedded in the assembly, and
 * serves them by signal type to the RTD and thermocouple conversions.
 */
namespace Telsarel.Dtm.TorteVo.Shared
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations;

    public static class SensorDataConversion
    {
        static SensorDataMapping sensorConversionData;
        static SensorData sendorDataForRequiredSignalType;

        static SensorDataConversion()
        {
            sensorConversionData = new SensorDataMapping();
            sendorDataForRequiredSignalType = new SensorData();
            // Any failure while loading leaves the empty mapping in place, so every lookup then
            // returns null and the conversions fall back to their no-table results.
            try
            {
                XmlSerializer ser = new XmlSerializer(typeof(SensorDataMapping));
                XmlTextReader reader =
                    new XmlTextReader(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Telsarel.Dtm.TorteVo.Shared.SensorDataConversion.SensorConversion.xml"));
                if (reader != null)
                {
                    // Clearing the resolver stops the reader from fetching external entities or
                    // DTDs.
                    reader.XmlResolver = null;
                    sensorConversionData = (SensorDataMapping)ser.Deserialize(reader);
                }
            }
            catch (Exception exp)
            {

            }
        }

        /// <summary>
        /// Returns the first table whose SensorType matches, or null if there is none; the match is
        /// also kept in a static field.
        /// </summary>
        public static SensorData GetSensorDataForRequiredSignalType(SignalTypes sensorType)
        {
            foreach (SensorData sensorData in sensorConversionData.sensorDataList)
            {
                if (sensorData.SensorType == sensorType)
                {
                    sendorDataForRequiredSignalType = sensorData;
                    return sendorDataForRequiredSignalType;
                }
            }
            return null;
        }
    }
}
