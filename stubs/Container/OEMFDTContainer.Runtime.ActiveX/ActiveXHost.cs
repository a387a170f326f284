// Stands in for the container's ActiveXHost: a WinForms host for an ActiveX control given by CLSID.
// It is the framework's AxHost; there is no COM on Mono, so creating the control fails there.
using System.Windows.Forms;

namespace OEMFDTContainer.Runtime.ActiveX
{
    public class ActiveXHost : AxHost
    {
        public ActiveXHost(string clsid)
            : base(clsid)
        {
        }
    }
}
