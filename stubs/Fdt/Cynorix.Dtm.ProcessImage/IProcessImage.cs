// Stand-in for Cynorix.Dtm.ProcessImage.IProcessImage, a interface of the FDT 2 standard (only what the parts call).
using System;

namespace Cynorix.Dtm.ProcessImage
{
    public interface IProcessImage
    {
    }
}
