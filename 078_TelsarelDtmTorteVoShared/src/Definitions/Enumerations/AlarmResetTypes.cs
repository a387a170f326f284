using System.CodeDom.Compiler;

namespace Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations
{
    [GeneratedCode("T4", "x")]
    public enum AlarmResetTypes
    {
        AutoReset = 0,
        ManualReset = 1,
    }

    [GeneratedCode("T4", "x")]
    public static class AlarmResetTypesValues
    {
        public const int AutoReset = 0;
        public const int ManualReset = 1;
    }
}
