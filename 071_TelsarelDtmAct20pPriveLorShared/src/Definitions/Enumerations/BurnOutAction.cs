namespace Telsarel.Dtm.Act20pPriveLor.Shared.Definitions.Enumerations
{
    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("T4", "x")]
    public enum BurnOutAction: int
    {
        Upscale = 3,
        Downscale = 4
    }

    [GeneratedCode("T4", "x")]
    public static class BurnOutActionValues
    {

        public const System.Int32 Upscale = 3;

        public const System.Int32 Downscale = 4;
    }
}
