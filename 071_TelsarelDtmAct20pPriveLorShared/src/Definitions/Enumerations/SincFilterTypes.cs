namespace Telsarel.Dtm.Act20pPriveLor.Shared.Definitions.Enumerations
{
    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("T4", "x")]
    public enum SincFilterTypes: int
    {
        FastSettling = 0,
        Sinc2 = 1,
        Sinc3 = 2,
        Auto = 3
    }

    [GeneratedCode("T4", "x")]
    public static class SincFilterTypesValues
    {

        public const System.Int32 FastSettling = 0;

        public const System.Int32 Sinc2 = 1;

        public const System.Int32 Sinc3 = 2;

        public const System.Int32 Auto = 3;
    }
}
