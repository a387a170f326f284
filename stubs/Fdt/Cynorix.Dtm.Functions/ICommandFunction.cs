// Stand-in for Cynorix.Dtm.Functions.ICommandFunction, a interface of the FDT 2 standard (only what the parts call).
using System;

namespace Cynorix.Dtm.Functions
{
    public interface ICommandFunction
    {
    }
}
