/*
 * Extends the base view model mapper with this module's own registrations: three control mappers,
 * for the temperature sensor type, range and list box controls, and seven application view mappers
 * for the PR3114 views. Each override first lets the base class register its defaults and then
 * adds entries keyed by generic type arguments. That way, an XML layout entity of a given type is
 * turned into its view model by the matching mapper. Every view mapper is given this instance.
 */
namespace ACT20MParameterInput
{
    using DtmIntegration.Mapping;

    using ACT20MParameterInput.DtmIntegration;
    using ACT20MParameterInput.ListBoxControl;
    using ACT20MParameterInput.LimitsInputControl;
    using ACT20MParameterInput.TempSensorType;

    internal class MyViewModelMapper : ViewModelMapper
    {
        public MyViewModelMapper(SydaRio.DtmManager.DtmUi.ViewModel.DtmUiViewModel viewModel, TextResources textResources) : base(viewModel, textResources)
        {
        }

        protected override void RegisterControlMappers()
        {
            // Base registrations come first so the shared defaults exist before the entries
            // specific to this module are added.
            base.RegisterControlMappers();
            // The generic arguments give the XML entity read from the layout, the control data
            // type and the view model that the mapper produces for it.
            ControlMappers.AddControlMapper<TempSensorTypeXmlEntity, DtmIntegration.XmlEntities.ControlDataInfo, TempSensorTypeViewModel> (new TempSensorTypeControlViewModelMapper());
            ControlMappers.AddControlMapper<RangeControlXmlEntity, DtmIntegration.XmlEntities.ControlDataInfo, RangeControlViewModel>(new RangeControlViewModelMapper());
            ControlMappers.AddControlMapper<ACT20MParameterInput.ListBoxControl.ListBoxControlXmlEntity, ACT20MParameterInput.DtmIntegration.XmlEntities.ControlDataInfo, ACT20MParameterInput.ListBoxControl.ListBoxControlViewModel> (new ACT20MParameterInput.ListBoxControl.ListBoxControlViewModelMapper());
        }

        protected override void RegisterApplicationViewMappers()
        {
            // As with the controls, the base view mappers are registered before the PR3114 ones
            // below.
            base.RegisterApplicationViewMappers();

            // Each view mapper gets this mapper, which it passes on to its own base constructor,
            // as the output mapper shows.
            ApplicationViewMappers.AddApplicationViewMapper<ACT20MParameterInput.PR3114ParameterInput.PR3114ParamterInputXmlEntity, ACT20MParameterInput.PR3114ParameterInput.PR3114ParameterInputViewModel>(new ACT20MParameterInput.PR3114ParameterInput.PR3114ParameterInputMapper(this));
            ApplicationViewMappers.AddApplicationViewMapper<ACT20MParameterInput.PR3114ParameterOutput.PR3114ParamterOutputXmlEntity,ACT20MParameterInput.PR3114ParameterOutput.PR3114ParameterOutputViewModel>(new ACT20MParameterInput.PR3114ParameterOutput.PR3114ParameterOutputMapper(this));
            ApplicationViewMappers.AddApplicationViewMapper<ACT20MParameterInput.PR3114Observe.PR3114ObserveXmlEntity,ACT20MParameterInput.PR3114Observe.PR3114ObserveViewModel>(new ACT20MParameterInput.PR3114Observe.PR3114ObserveMapper(this));
            ApplicationViewMappers.AddApplicationViewMapper<ACT20MParameterInput.PR3114Diagnose.PR3114DiagnoseXmlEntity,ACT20MParameterInput.PR3114Diagnose.PR3114DiagnoseViewModel>(new ACT20MParameterInput.PR3114Diagnose.PR3114DiagnoseMapper(this));
            ApplicationViewMappers.AddApplicationViewMapper<ACT20MParameterInput.PR3114Info.PR3114InfoXmlEntity,ACT20MParameterInput.PR3114Info.PR3114InfoViewModel>(new ACT20MParameterInput.PR3114Info.PR3114InfoMapper(this));
            ApplicationViewMappers.AddApplicationViewMapper<ACT20MParameterInput.PR3114SupplyInfo.PR3114SupplyInfoXmlEntity,ACT20MParameterInput.PR3114SupplyInfo.PR3114SupplyInfoViewModel>(new ACT20MParameterInput.PR3114SupplyInfo.PR3114SupplyInfoMapper(this));
            ApplicationViewMappers.AddApplicationViewMapper<ACT20MParameterInput.PR3114Identification.PR3114IdentificationXmlEntity,ACT20MParameterInput.PR3114Identification.PR3114IdentificationViewModel>(new ACT20MParameterInput.PR3114Identification.PR3114IdentificationMapper(this));
        }
    }
}
