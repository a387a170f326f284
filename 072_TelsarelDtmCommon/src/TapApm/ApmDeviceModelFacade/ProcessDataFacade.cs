/*
 * Wraps a process-data core for the IProcessData interface that DeviceModelFacadeBase exposes.
 */
using Fdt;
using Cynorix.Dtm.IO;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade
{
    public partial class ProcessDataFacade : Facade<IProcessDataAsync>, IProcessData
    {
        public ProcessDataFacade(IProcessDataAsync core) : base(core)
        {
        }

        /// <summary>
        /// Both accessors are empty, so handlers attached here are not stored and nothing in this
        /// class raises the event.
        /// </summary>
        public event ProcessDataChangedEventHandler ProcessDataChanged
        {
            add { }
            remove { }
        }
    }
}
