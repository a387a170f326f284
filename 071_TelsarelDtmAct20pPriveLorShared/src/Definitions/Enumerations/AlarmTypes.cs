namespace Telsarel.Dtm.Act20pPriveLor.Shared.Definitions.Enumerations
{
    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("T4", "x")]
    public enum AlarmTypes: int
    {
        Disabled = 0,
        High = 4,
        Low = 2,
        Window = 1
    }

    [GeneratedCode("T4", "x")]
    public static class AlarmTypesValues
    {

        public const System.Int32 Disabled = 0;

        public const System.Int32 High = 4;

        public const System.Int32 Low = 2;

        public const System.Int32 Window = 1;
    }
}
