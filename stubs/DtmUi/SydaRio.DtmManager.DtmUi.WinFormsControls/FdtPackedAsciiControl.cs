// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.WinFormsControls): a text box for packed-ASCII parameters (upper case only).
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    public class FdtPackedAsciiControl : FdtTextControl, IDtmUiArea<PackedAsciiControlViewModel>
    {
        public FdtPackedAsciiControl()
        {
            TextControl.CharacterCasing = CharacterCasing.Upper;
        }

        public void AttachViewModelElement(PackedAsciiControlViewModel viewModelElement)
        {
            base.AttachViewModelElement(viewModelElement);
        }
    }
}
