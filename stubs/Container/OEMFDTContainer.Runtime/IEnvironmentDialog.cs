// Stands in for the container's IEnvironmentDialog: a modal frame window for a DTM user interface.
using System.Windows.Forms;

namespace OEMFDTContainer.Runtime
{
    public interface IEnvironmentDialog : IEnvironmentWindow
    {
        void AddWinFormsControl(Control control);

        void AddWPFControl(System.Windows.UIElement control);

        void ShowModal();
    }
}
