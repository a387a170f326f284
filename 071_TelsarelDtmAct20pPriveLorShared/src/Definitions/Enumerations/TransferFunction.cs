namespace Telsarel.Dtm.Act20pPriveLor.Shared.Definitions.Enumerations
{
    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("T4", "x")]
    public enum TransferFunction: int
    {
        UserDefined = 0,
        Sqrt = 5,
        Linear = 10,
        Square = 20
    }

    [GeneratedCode("T4", "x")]
    public static class TransferFunctionValues
    {

        public const System.Int32 UserDefined = 0;

        public const System.Int32 Sqrt = 5;

        public const System.Int32 Linear = 10;

        public const System.Int32 Square = 20;
    }
}
