using System.CodeDom.Compiler;

namespace Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations
{
    [GeneratedCode("T4", "x")]
    public enum AlarmTypes
    {
        High = 4,
        Low = 2,
        Window = 1,

        // No alarm type of this device inhibits on a sensor fault; the inhibit setting stays hidden.
        Sensor_Inhibit = 0,
    }

    [GeneratedCode("T4", "x")]
    public static class AlarmTypesValues
    {
        public const int High = 4;
        public const int Low = 2;
        public const int Window = 1;
    }
}
