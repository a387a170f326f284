using System.CodeDom.Compiler;

namespace Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations
{
    [GeneratedCode("T4", "x")]
    public enum AlarmResetTypes
    {
        AutoReset = 0,
        ManualReset = 1,

        // The names the model's dependency and validation rules use: the automatic reset is the
        // reset through the hysteresis.
        Automatic = AutoReset,
        HysteresisReset = AutoReset,
    }

    [GeneratedCode("T4", "x")]
    public static class AlarmResetTypesValues
    {
        public const int AutoReset = 0;
        public const int ManualReset = 1;
    }
}
