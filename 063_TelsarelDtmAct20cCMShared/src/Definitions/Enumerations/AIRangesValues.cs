using System.CodeDom.Compiler;
namespace Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations
{
    [GeneratedCode("T4", "x")]
    public static class  AIRangesValues
    {
        /// <summary>
        /// AI measuring range 5A.
        /// </summary>
        public const int Current_5A = 0;

        /// <summary>
        /// AI measuring range 10A.
        /// </summary>
        public const int Current_10A = 2;
    }
}
