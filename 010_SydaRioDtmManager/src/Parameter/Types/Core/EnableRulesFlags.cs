/*
 * Each member is its own bit, so flags combine: Enable|ExecuteAll gives 0x6.
 */
using System;

namespace SydaRio.DtmManager.Parameter.Types.Core
{
    [Flags]
    public enum EnableRulesFlags
    {
        Disable = 0x1,
        Enable = 0x2,
        ExecuteAll = 0x4
    }
}
