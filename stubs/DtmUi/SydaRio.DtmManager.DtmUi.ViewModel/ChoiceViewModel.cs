// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): one choice of a combo box or option control.
namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class ChoiceViewModel : ViewModelElement
    {
        private string _tag;
        private string _caption;
        private bool _isSelected;

        public string Tag { get => _tag; set => SetProperty(ref _tag, value, "Tag"); }

        public string Caption { get => _caption; set => SetProperty(ref _caption, value, "Caption"); }

        public bool IsSelected { get => _isSelected; set => SetProperty(ref _isSelected, value, "IsSelected"); }

        public override string ToString()
        {
            return Caption;
        }
    }
}
