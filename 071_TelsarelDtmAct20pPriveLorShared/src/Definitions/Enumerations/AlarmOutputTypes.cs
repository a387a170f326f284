namespace Telsarel.Dtm.Act20pPriveLor.Shared.Definitions.Enumerations
{
    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("T4", "x")]
    public enum AlarmOutputTypes: int
    {
        NormallyEnergised = 1,
        NormallyDeEnergised = 0
    }

    [GeneratedCode("T4", "x")]
    public static class AlarmOutputTypesValues
    {

        public const System.Int32 NormallyEnergised = 1;

        public const System.Int32 NormallyDeEnergised = 0;
    }
}
