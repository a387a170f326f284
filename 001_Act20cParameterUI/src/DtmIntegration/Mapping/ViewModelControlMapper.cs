namespace Act20cParameterUI.DtmIntegration.Mapping
{
    using System;
    using System.Globalization;
    using SydaRio.DtmManager.DtmUi.ViewModel;
    using Act20cParameterUI.DtmIntegration.XmlEntities;

    /// <summary>This is an abstract base class for mapping view model controls.
    /// Derived classes are responsible for supporting the <see cref="LayoutType"/>.</summary>
    /// <typeparam name="TLayoutInfo">Type of the layout info.</typeparam>
    /// <typeparam name="TControlInfo">Type of the control information.</typeparam>
    /// <typeparam name="TViewModel">Type of the view model.</typeparam>
    internal abstract class ViewModelControlMapper<TLayoutInfo, TControlInfo, TViewModel> : IViewModelControlMapper
        where TLayoutInfo : FdtControlInfo
        where TControlInfo : ControlDataInfo
        where TViewModel : ControlViewModel
    {
        /// <summary>Gets the type of the layout info supported by this mapper.</summary>
        /// <value>the layout info type.</value>
        public Type LayoutType
        {
            // Lookups find a mapper by this type, so each mapper must be the only one registered
            // for its layout type.
            get { return typeof(TLayoutInfo); }
        }

        /// <summary>Gets the type of the view model created by this mapper.</summary>
        /// <value>the view model type.</value>
        public Type ViewModelType
        {
            // Used to find the mapper for an existing control when control data arrives, so two
            // mappers must not produce the same view model type.
            get { return typeof(TViewModel); }
        } 

        /// <summary>Creates the view model. The View model must be of the correct type implied by the generic type of the mapper.</summary>
        /// <param name="layoutInfo">The layout info.</param>
        /// <returns>The created view model.</returns>
        public abstract TViewModel CreateViewModel(TLayoutInfo layoutInfo);

        /// <summary>Maps the FS control data to the viewmodel.</summary>
        /// <param name="controlDataInfo">the FS control data.</param>
        /// <param name="controlViewModel">The viewmodel, which should be set up with the FS control data.</param>
        public virtual void MapControlData(TControlInfo controlDataInfo, TViewModel controlViewModel)
        {
            // Enabled is taken only when flagged as specified, so an update without it keeps the
            // current state.
            if (controlDataInfo.EnabledSpecified)
            {
                controlViewModel.Enabled = controlDataInfo.Enabled;
            }

            if (controlDataInfo.Label != null) 
            {
                controlViewModel.Label = controlDataInfo.Label;
            }
        }

        /// <summary>
        /// Creates the view model. The View model must be of the correct type implied by the generic type of the mapper.
        /// Other than the generic implementation this method takes the parameter as object. This way the <see cref="IViewModelControlMapper" /> supports non-generic calls.
        /// </summary>
        /// <param name="fdtControlInfo">The layout control infos.</param>
        /// <returns>
        /// The created view model.
        /// </returns>
        ControlViewModel IViewModelControlMapper.CreateViewModel(FdtControlInfo fdtControlInfo)
        {
            // The caller must pass layout info of LayoutType. Any other type throws
            // InvalidCastException, which is why callers select the mapper by that type first.
            return (ControlViewModel)CreateViewModel((TLayoutInfo)fdtControlInfo);
        }

        /// <summary>
        /// Maps the FS control data to the viewmodel.
        /// Other than the generic implementation this method takes the parameter as object. This way the <see cref="IViewModelControlMapper" /> supports non-generic calls.
        /// </summary>
        /// <param name="controlDataInfo">the FS control data.</param>
        /// <param name="controlViewModel">The viewmodel, which should be set up with the FS control data.</param>
        void IViewModelControlMapper.MapControlData(ControlDataInfo controlDataInfo, ControlViewModel controlViewModel)
        {
            // Both casts throw InvalidCastException unless the view model is of ViewModelType.
            // Callers pick the mapper by the control's runtime type.
            this.MapControlData((TControlInfo)controlDataInfo, (TViewModel)controlViewModel);
        }

        /// <summary>
        /// Creates a validator object that contains the semantics described in ptms. 
        /// </summary>
        /// <param name="validatorInfo">The validator info.</param>
        /// <returns>The created validator. NULL is returned if there is no validator specified or the type of the validator is unknown.</returns>
        protected IValidator CreateValidator(ValidatorInfo validatorInfo)
        {
            // Returns null for a missing validator and for any Type string other than the two
            // handled below. The string comparison is exact and case-sensitive.
            if (validatorInfo == null) 
            {
                return null;
            }

            IValidator validator = null;
            if (validatorInfo.Type == "numericRange")
            {
                // Min and Max are parsed with Helper.CurrentCulture, so separators follow that
                // culture. Text that is not an integer, or lies outside the long range, throws
                // instead of returning null. Example: Min "-10" and Max "100" give a range of -10
                // to 100.
                long minimum = Convert.ToInt64(validatorInfo.Min, Helper.CurrentCulture);
                long maximum = Convert.ToInt64(validatorInfo.Max, Helper.CurrentCulture);
                validator = new ValidatorNumericRangeSigned(minimum, maximum);
            }
            else if (validatorInfo.Type == "numericRange_double")
            {
                // Fractional bounds are written with a decimal point in the layout XML, so they are
                // parsed with the invariant culture. Example: Min "0.5" and Max "20" give a range
                // of 0.5 to 20.0.
                double minimum = Convert.ToDouble(validatorInfo.Min, CultureInfo.InvariantCulture);
                double maximum = Convert.ToDouble(validatorInfo.Max, CultureInfo.InvariantCulture);
                validator = new ValidatorNumericRangeDouble(minimum, maximum);
            }

            return validator;
        }

        /// <summary>
        /// Maps the layout attributes of the given layout info to the view model.
        /// </summary>
        /// <param name="controlViewModel">The view model.</param>
        /// <param name="fdtControlInfo">The layout info.</param>
        protected virtual void MapLayoutAttributes(TViewModel controlViewModel, TLayoutInfo fdtControlInfo)
        {
            controlViewModel.Tag = fdtControlInfo.Tag;
            // The layout's Enabled flag becomes ReadOnly here. The separate Enabled property is
            // set only by MapControlData.
            controlViewModel.ReadOnly = !fdtControlInfo.Enabled;
            controlViewModel.Label = fdtControlInfo.Label;            
            
            // Without a Location, the view model keeps its default column, position and row
            // settings.
            if (fdtControlInfo.Location != null)
            {
                controlViewModel.Column = fdtControlInfo.Location.Column;
                controlViewModel.LocationX = fdtControlInfo.Location.LocationX;
                controlViewModel.LocationY = fdtControlInfo.Location.LocationY;
                controlViewModel.NewRow = fdtControlInfo.Location.NewRow;
            }
        }
    }
}
