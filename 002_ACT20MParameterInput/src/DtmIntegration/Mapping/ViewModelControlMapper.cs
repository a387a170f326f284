/*
 * Base class for mappers that turn deserialized XML control descriptions into UI view models. A
 * caller first calls CreateViewModel with the layout entity, and derived classes use
 * MapLayoutAttributes there to copy the common fields. Later, MapControlData applies runtime data
 * to the same view model. The explicit interface members let callers work with untyped layout,
 * data and view-model objects. Each call is routed to the typed overrides with a cast.
 * CreateValidator turns an optional validator description into a range validator.
 */
using System;
using System.Globalization;
using SydaRio.DtmManager.DtmUi.ViewModel;
using ACT20MParameterInput.DtmIntegration.XmlEntities;

namespace ACT20MParameterInput.DtmIntegration.Mapping
{
    public abstract class ViewModelControlMapper<TLayoutInfo, TControlInfo, TViewModel>
        : IViewModelControlMapper
        where TLayoutInfo : FdtControlInfo
        where TControlInfo : ControlDataInfo
        where TViewModel : ControlViewModel
    {
        /// <summary>
        /// Together with ViewModelType, lets a caller match this mapper to a layout entity type and
        /// a view-model type without knowing the generic arguments.
        /// </summary>
        public Type LayoutType
        {
            get
            {
                return typeof(TLayoutInfo);
            }
        }

        public Type ViewModelType
        {
            get
            {
                return typeof(TViewModel);
            }
        }

        public abstract TViewModel CreateViewModel(TLayoutInfo layoutInfo);

        /// <summary>
        /// Enabled is copied only when EnabledSpecified is true, so data that leaves the flag out
        /// keeps the view model's current value. An empty label string is not null and still
        /// overwrites.
        /// </summary>
        public virtual void MapControlData(TControlInfo controlDataInfo, TViewModel controlViewModel)
        {
            if (controlDataInfo.EnabledSpecified)
            {
                controlViewModel.Enabled = controlDataInfo.Enabled;
            }

            // Only overwrite the label from FDT in case the FDT label is not NULL
            if (!ReferenceEquals(null, controlDataInfo.Label))
            {
                controlViewModel.Label = controlDataInfo.Label;
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException if the layout object is not a TLayoutInfo; there is
        /// no fallback.
        /// </summary>
        ControlViewModel IViewModelControlMapper.CreateViewModel(FdtControlInfo fdtControlInfo)
        {
            return CreateViewModel((TLayoutInfo)fdtControlInfo);
        }

        void IViewModelControlMapper.MapControlData(ControlDataInfo controlDataInfo, ControlViewModel controlViewModel)
        {
            MapControlData((TControlInfo)controlDataInfo, (TViewModel)controlViewModel);
        }

        /// <summary>
        /// Returns null for a null description or for any Type other than the two exact,
        /// case-sensitive strings. Example: Type "numericRange" with Min "0" and Max "100" gives a
        /// signed validator for 0..100. A null bound converts to 0.
        /// </summary>
        protected IValidator CreateValidator(ValidatorInfo validatorInfo)
        {
            if (ReferenceEquals(null, validatorInfo))
            {
                return null;
            }

            IValidator result = null;
            if (validatorInfo.Type == "numericRange")
            {
                long min = Convert.ToInt64(validatorInfo.Min);
                long max = Convert.ToInt64(validatorInfo.Max);
                result = new ValidatorNumericRangeSigned(min, max);
            }
            else if (validatorInfo.Type == "numericRange_double")
            {
                // The invariant culture makes "1.5" parse as one and a half whatever the thread's
                // locale is; the integer branch passes no culture.
                double min = Convert.ToDouble(validatorInfo.Min, CultureInfo.InvariantCulture);
                double max = Convert.ToDouble(validatorInfo.Max, CultureInfo.InvariantCulture);
                result = new ValidatorNumericRangeDouble(min, max);
            }

            return result;
        }

        protected virtual void MapLayoutAttributes(TViewModel controlViewModel, TLayoutInfo fdtControlInfo)
        {
            controlViewModel.Tag = fdtControlInfo.Tag;
            // ReadOnly is the inverse of Enabled. FdtControlInfo defaults Enabled to true, so an
            // entity without the attribute gives an editable control.
            controlViewModel.ReadOnly = !fdtControlInfo.Enabled;
            controlViewModel.Label = fdtControlInfo.Label;

            // Without a Location element, the column, position and new-row values on the view
            // model are left as they were.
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
