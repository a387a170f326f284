// Stand-in for the FDT 2 standard's Fdt.Frame.Ui.IProgressUi interface.
using System;
using Fdt;

namespace Fdt.Frame.Ui
{
    public interface IProgressUi : IDisposable
    {
        void UpdateProgress(ProgressInfo progressInfo);
    }
}
