/*
 * Exposes an output-type setting, either current or voltage, as a view model. The setter turns a
 * choice name into its list index and stores that index in an option control. getOutputTypeForUi
 * maps the stored value back to a name. It also provides an application view that reports zero
 * label width and ignores tooltips.
 */
using System;
using System.Collections.Generic;
using ACT20MParameterInput.DtmIntegration.XmlEntities;
using ACT20MParameterInput.PR3114Observe;
using SydaRio.DtmManager.DtmUi.ViewModel;


namespace ACT20MParameterInput.PR3114ParameterOutput
{
	internal class ZeroLabelWidthAppView : SydaRio.DtmManager.DtmUi.WinFormsControls.IApplicationView
	{
		int SydaRio.DtmManager.DtmUi.WinFormsControls.IApplicationView.GetLabelWidth(int defaultWidth)
		{
			// Returning 0 ignores defaultWidth, so labels get no width.
			return 0;
		}
		void SydaRio.DtmManager.DtmUi.WinFormsControls.IApplicationView.SetTooltip(
			System.Windows.Forms.Control control, string caption)
		{
		}
	}
    public class PR3114ParameterOutputViewModel : MyApplicationViewViewModel
    {
        private readonly OptionControlViewModel _channelType;
        private List<string>    _choices;
		private PR3114ObserveViewModel.UpdateReason _update;

        public PR3114ParameterOutputViewModel()
        {
            _channelType = new OptionControlViewModel { Tag = "TAG_OutputType"};

			_choices= new List<string>();

			_choices.Add("Current");
			_choices.Add("Voltage");
        }

        public OptionControlViewModel OutputTypeViewModel
        {
            get { return _channelType; }
        }

        public string OutputType
        {
            get { return _channelType.ConvertValueToString(); }
            set
            {
                // IndexOf gives 1 for "Voltage" and -1 for any name not in the list, and that -1
                // is then stored as "-1".
                int idx= _choices.IndexOf(value);
				_channelType.ApplyValueFromString(Convert.ToString(idx));
            }
        }

		public string getOutputTypeForUi()
		{
			// A stored value of 1 yields "Voltage"; a value outside the list throws.
			return _choices[( Convert.ToInt16(_channelType.Value))];
		}

        public List<string> OutputTypeChoices
        {
            get { return _choices; }
            // Replacing the list changes which names match which indices in both directions.
            set { _choices = value; }
        }

        public PR3114ObserveViewModel.UpdateReason Update
        {
            get { return _update; }
            // SetProperty raises change notification under the Update name.
            set { SetProperty(ref _update, value, PropertyNames.Update); }
        }
        #region Nested type: PropertyNames

        public static class PropertyNames
        {
            public const string OutputType = "OutputType";
            public const string Update = "Update";
        }

        #endregion
    }


    public class PR3114ParamterOutputXmlEntity : GenericViewInfo
    {
    }
}
