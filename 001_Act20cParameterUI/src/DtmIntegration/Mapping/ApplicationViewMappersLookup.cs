/*
 * Keeps one application view mapper per XML layout entity type, keyed by the TLayoutInfo type
 * argument it was registered with. Lookup needs the exact runtime type: a subclass of a registered
 * layout type finds nothing, and any unregistered type returns null.
 */
using System;
using System.Collections.Generic;
using SydaRio.DtmManager.DtmUi.ViewModel;
using Act20cParameterUI.DtmIntegration.XmlEntities;

namespace Act20cParameterUI.DtmIntegration.Mapping
{
    internal class ApplicationViewMappersLookup
    {
        public ApplicationViewMappersLookup()
        {
            _mappers = new Dictionary<Type, IApplicationViewDataMapper>();
        }

        public void AddApplicationViewMapper<TLayoutInfo, TViewModel>(ApplicationViewDataMapper<TLayoutInfo, TViewModel> mapper)
            where TLayoutInfo : ViewLayoutInfo
            where TViewModel : ApplicationViewBaseViewModel
        {
            // Dictionary.Add throws ArgumentException if a mapper for the same layout type was
            // already added.
            _mappers.Add(typeof(TLayoutInfo), mapper);
        }

        public IApplicationViewDataMapper GetByLayoutType(Type layoutType)
        {
            if (_mappers.ContainsKey(layoutType))
            {
                return _mappers[layoutType];
            }
            else
            {
                return null;
            }
        }

        private readonly Dictionary<Type, IApplicationViewDataMapper> _mappers;
    }
}
