// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): a parameter chosen with radio buttons; Value is the tag of the chosen entry.
using System.Collections.Generic;
using System.Linq;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class OptionControlViewModel : TypedParameterControlViewModel<string>
    {
        private IList<ChoiceViewModel> _choices = new List<ChoiceViewModel>();

        public IList<ChoiceViewModel> Choices => _choices;

        public void SetChoices(IEnumerable<ChoiceViewModel> choices)
        {
            OnPropertyChanging("Choices");
            _choices = choices == null ? new List<ChoiceViewModel>() : choices.ToList();
            OnPropertyChanged("Choices");
        }

        public override void ApplyValueFromString(string value)
        {
            Validate(value);
            Value = value;
        }

        public override string ConvertValueToString()
        {
            return Value ?? string.Empty;
        }
    }
}
