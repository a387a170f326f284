namespace Telsarel.Dtm.Act20pPriveLor.Shared.Definitions.Enumerations
{
    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("T4", "x")]
    public enum CalibrationSource: int
    {
        User = 0,
        Factory = 1
    }

    [GeneratedCode("T4", "x")]
    public static class CalibrationSourceValues
    {

        public const System.Int32 User = 0;

        public const System.Int32 Factory = 1;
    }
}
