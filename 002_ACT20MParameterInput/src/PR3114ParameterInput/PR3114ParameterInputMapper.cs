/*
 * Builds a PR3114ParameterInputViewModel from its XML layout entity. It copies the identifying
 * fields, lets the base mapper fill in the controls, then appends the view model's
 * InputTypeViewModel to the control list.
 */
namespace ACT20MParameterInput.PR3114ParameterInput
{
    using DtmIntegration.XmlEntities;
    using System;
    using System.Collections.Generic;
    using DtmIntegration.Mapping;
    using SydaRio.DtmManager.DtmUi.ViewModel;



    public class PR3114ParameterInputMapper : ApplicationViewDataMapper<PR3114ParamterInputXmlEntity, PR3114ParameterInputViewModel>
    {
        public PR3114ParameterInputMapper(ACT20MParameterInput.DtmIntegration.Mapping.ViewModelMapper viewModelMapper) : base(viewModelMapper) { }

        public override PR3114ParameterInputViewModel CreateViewModel(PR3114ParamterInputXmlEntity layoutInfo, ApplicationAreaInfo applicationAreaInfo)
        {
            PR3114ParameterInputViewModel viewModel = new PR3114ParameterInputViewModel
            {
                ApplicationViewId = layoutInfo.ViewId,
                HelpContextId = layoutInfo.HelpContextId,
                Label = layoutInfo.Label,
                SomeAttribute = layoutInfo.SomeAttribute
            };
            MapFdtControls(viewModel, layoutInfo, applicationAreaInfo);

            // The mapped controls go into a new list so the input-type control can be appended
            // before SetControls replaces the set.
            var controls = new List<ControlViewModel>(viewModel.Controls);

            // add the InputTypeViewModel
            if (viewModel.Label.EndsWith(".Online"))
            {
                // For example, a label ending in ".Online" turns a tag "X" into "X.Online"; any
                // other label leaves the tag unchanged.
                viewModel.InputTypeViewModel.Tag += ".Online";
            }
            controls.Add(viewModel.InputTypeViewModel);

            viewModel.SetControls(controls);

            return viewModel;
        }
    }
}
