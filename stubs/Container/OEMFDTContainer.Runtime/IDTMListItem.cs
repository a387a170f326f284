// Stands in for the container's IDTMListItem: one DTM instance of a project, opened through OpenDTM.
using System.Drawing;

namespace OEMFDTContainer.Runtime
{
    public interface IDTMListItem
    {
        string DTMID { get; }

        string TAG { get; }

        DTMStateEnum DTMState { get; }

        TypeInfoProvider DTMTypeInfo { get; }

        Icon DeviceIcon { get; }

        ICustomAttributes CustomAttributes { get; }

        IDTMProxy OpenDTM();
    }
}
