/*
 * Builds the PR3114 output view model from its XML layout. It copies the view id, help context and
 * label, maps the layout's controls, then appends the output type control after them.
 */
namespace ACT20MParameterInput.PR3114ParameterOutput
{
    using SydaRio.DtmManager.DtmUi.ViewModel;

    using ACT20MParameterInput.DtmIntegration.Mapping;
    using ACT20MParameterInput.DtmIntegration.XmlEntities;
    using System.Collections.Generic;

    public class PR3114ParameterOutputMapper : ApplicationViewDataMapper<PR3114ParamterOutputXmlEntity,PR3114ParameterOutputViewModel>
    {
        public PR3114ParameterOutputMapper(ViewModelMapper viewModelMapper) : base(viewModelMapper)
        {

        }

        public override PR3114ParameterOutputViewModel CreateViewModel(PR3114ParamterOutputXmlEntity layoutInfo, ApplicationAreaInfo applicationAreaInfo)
        {
            PR3114ParameterOutputViewModel result = new PR3114ParameterOutputViewModel() {ApplicationViewId = layoutInfo.ViewId, HelpContextId = layoutInfo.HelpContextId, Label = layoutInfo.Label};

            MapFdtControls(result, layoutInfo, applicationAreaInfo);

            IList<ControlViewModel> updatedControls = new List<ControlViewModel>(result.Controls);
            // Label must not be null here. For example, the label "Output.Online" gives the output
            // type tag the same suffix, so "Type" becomes "Type.Online".
            if (result.Label.EndsWith(".Online"))
            {
                result.OutputTypeViewModel.Tag += ".Online";
            }
            updatedControls.Add(result.OutputTypeViewModel);

            // The rebuilt list replaces the control set, so the output type control comes last.
            result.SetControls(updatedControls);

            return result;
        }
    }
}
