namespace Telsarel.Dtm.Act20pPriveLor.Shared.Definitions.Enumerations
{
    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("T4", "x")]
    public enum UnitTypes: int
    {

        DegreeCelsius = 0,

        DegreeFarenheit = 1,

        MillVolt = 2,

        Volt = 3,

        Ampere = 4,

        MilliAmpere = 5,

        KiloOhm = 6,

        Ohm = 7,

        Percentage = 8,

        Vrms = 9
    }

    [GeneratedCode("T4", "x")]
    public static class UnitTypesValues
    {

        public const System.Int32 DegreeCelsius = 0;

        public const System.Int32 DegreeFarenheit = 1;

        public const System.Int32 MillVolt = 2;

        public const System.Int32 Volt = 3;

        public const System.Int32 Ampere = 4;

        public const System.Int32 MilliAmpere = 5;

        public const System.Int32 KiloOhm = 6;

        public const System.Int32 Ohm = 7;

        public const System.Int32 Percentage = 8;

        public const System.Int32 Vrms = 9;
    }
}
