/*
 * Keeps one data mapper per layout-info type, so a caller holding a layout object's Type can find
 * the mapper that turns it into a view model.
 */
using ACT20MParameterInput.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;
using System;
using System.Collections.Generic;

namespace ACT20MParameterInput.DtmIntegration.Mapping
{
    public class ApplicationViewMappersLookup
    {
        private readonly Dictionary<Type, IApplicationViewDataMapper> _mappers;

        public ApplicationViewMappersLookup()
        {
            _mappers = new Dictionary<Type, IApplicationViewDataMapper>();
        }

        public void AddApplicationViewMapper<TLayoutInfo, TViewModel>(ApplicationViewDataMapper<TLayoutInfo, TViewModel> mapper)
            where TLayoutInfo : ViewLayoutInfo 
            where TViewModel : ApplicationViewBaseViewModel
        {
            // Dictionary.Add throws if a mapper for the same layout type is already registered, so
            // each layout type can be registered only once.
            _mappers.Add(typeof(TLayoutInfo), mapper);
        }

        public IApplicationViewDataMapper GetByLayoutType(Type layoutType)
        {
            // Matching is on the exact Type: a subclass of a registered layout type gets null, and
            // so does any type never registered.
            if (_mappers.ContainsKey(layoutType))
            {
                return _mappers[layoutType];
            }

            return null;
        }
    }
}
