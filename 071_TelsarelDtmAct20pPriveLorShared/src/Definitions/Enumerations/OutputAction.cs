namespace Telsarel.Dtm.Act20pPriveLor.Shared.Definitions.Enumerations
{
    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("T4", "x")]
    public enum OutputAction: int
    {
        Direct = 0,
        Reverse = 1
    }

    [GeneratedCode("T4", "x")]
    public static class OutputActionValues
    {

        public const System.Int32 Direct = 0;

        public const System.Int32 Reverse = 1;
    }
}
