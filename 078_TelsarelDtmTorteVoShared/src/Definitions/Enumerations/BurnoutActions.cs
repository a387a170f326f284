using System.CodeDom.Compiler;

namespace Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations
{
    [GeneratedCode("T4", "x")]
    public enum BurnoutActions
    {
        None = 0,
        Alarm1Tripped = 1,
        Alarm2Tripped = 2,
        Alarm1AndAlarm2Tripped = 3,
        Alarm1AndAlarm2Frozen = 4,
    }

    [GeneratedCode("T4", "x")]
    public static class BurnoutActionsValues
    {
        public const int None = 0;
        public const int Alarm1Tripped = 1;
        public const int Alarm2Tripped = 2;
        public const int Alarm1AndAlarm2Tripped = 3;
        public const int Alarm1AndAlarm2Frozen = 4;
    }
}
