// Stand-in for Cynorix.Datatypes.QualityIndicator, a flags enum of the FDT 2 standard (only what the parts call).
using System;

namespace Cynorix.Datatypes
{
    [Flags]
    public enum QualityIndicator
    {
        Bad = 0,
        Good = 1,
        IsSubstituted = 2,
        GoodWithNoStatusInformation = 4,
        Uncertain = 8
    }
}
