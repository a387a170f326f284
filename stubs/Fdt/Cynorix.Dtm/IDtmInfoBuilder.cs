// Stand-in for the FDT 2 standard's Cynorix.Dtm.IDtmInfoBuilder interface.
using System;
using Cynorix.Dtm.Functions;
using Fdt.Frame;

namespace Cynorix.Dtm
{
    public interface IDtmInfoBuilder : IDtmInformation, IDisposable
    {
        void Init(string dtmRootPath, string dtmInitData, ITrace trace);
        IStaticFunctionInformation StaticFunctions { get; }
    }
}
