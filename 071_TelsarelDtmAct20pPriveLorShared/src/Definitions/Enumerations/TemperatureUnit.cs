namespace Telsarel.Dtm.Act20pPriveLor.Shared.Definitions.Enumerations
{
    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("T4", "x")]
    public enum TemperatureUnits: int
    {
        Celsius = 0,
        Fahrenheit = 1
    }

    [GeneratedCode("T4", "x")]
    public static class TemperatureUnitsValues
    {

        public const System.Int32 Celsius = 0;

        public const System.Int32 Fahrenheit = 1;
    }
}
