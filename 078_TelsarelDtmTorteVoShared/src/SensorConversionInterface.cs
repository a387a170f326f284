using Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations;

namespace Telsarel.Dtm.TorteVo.Shared
{
    /// <summary>
    /// Defines how the measured resistance value is scaled to the displayed value and visa verse
    /// </summary>
    public interface SensorConversionInterface
    {
        /// <summary>
        /// Scales from the float resistance to the uint measured value
        /// </summary>
        /// <param name="resistance"></param>
        /// <param name="sensorType"></param>
        /// <param name="calValue"></param>
        /// <returns></returns>
        uint ScaleToRawValue(float resistance, SignalTypes sensorType, uint calValue);

        /// <summary>
        /// Scales from the uint measured value to the float displayed resistance
        /// </summary>
        /// <param name="rawValue"></param>
        /// <param name="sensorType"></param>
        /// <param name="calValue"></param>
        /// <returns></returns>
        float ScaleFromRawValue(uint rawValue, SignalTypes sensorType, uint calValue);
    }
}
