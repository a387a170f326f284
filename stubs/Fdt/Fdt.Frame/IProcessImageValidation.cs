// Stand-in for the FDT 2 standard's Fdt.Frame.IProcessImageValidation interface.
using System;
using Fdt;
using Cynorix.Dtm.ProcessImage;

namespace Fdt.Frame
{
    public interface IProcessImageValidation
    {
        IAsyncResult BeginValidateProcessImage(ProcessImageInfo processImageInfo, ProgressCallback progress, AsyncCallback callback, object asyncState);
        void CancelValidateProcessImage(IAsyncResult asyncResult);
        bool EndValidateProcessImage(IAsyncResult asyncResult);
    }
}
