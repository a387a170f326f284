// Stands in for the container's IEnvironmentWindowCallback: the DTM side of a frame window (asked to
// close; for FDT 2 user interfaces also their status and their standard and specific actions).
using Cynorix.ClrExtension;
using Cynorix.Dtm.Ui;

namespace OEMFDTContainer.Runtime.Callbacks
{
    public interface IEnvironmentWindowCallback
    {
        void CloseRequest(bool force);

        IUiStatusFacade UiStatus { get; }

        IStandardActions StandardActions { get; }

        IApplicationSpecificActions CustomActions { get; }
    }
}
