using System.CodeDom.Compiler;

namespace Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations
{
    [GeneratedCode("T4", "x")]
    public enum AlarmOutputTypes
    {
        NormallyEnergised = 1,
        NormallyDeEnergised = 0,
    }

    [GeneratedCode("T4", "x")]
    public static class AlarmOutputTypesValues
    {
        public const int NormallyEnergised = 1;
        public const int NormallyDeEnergised = 0;
    }
}
