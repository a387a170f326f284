/*
 * Registry that finds a control mapper either by its layout info type or by its view model type;
 * AddControlMapper files each mapper under both.
 */
using System;
using System.Collections.Generic;
using SydaRio.DtmManager.DtmUi.ViewModel;
using ACT20MParameterInput.DtmIntegration.XmlEntities;

namespace ACT20MParameterInput.DtmIntegration.Mapping
{
    public class ControlMappersLookup
    {
        public void AddControlMapper<TLayoutInfo, TControlInfo, TViewModel>(ViewModelControlMapper<TLayoutInfo, TControlInfo, TViewModel> controlMapper)
            where TLayoutInfo : FdtControlInfo
            where TControlInfo : ControlDataInfo
            where TViewModel : ControlViewModel
        {
            // Dictionary.Add throws ArgumentException for a type already registered. If only the
            // view model type is taken, the mapper stays filed under its layout type.
            _indexedByLayoutModelType.Add(typeof(TLayoutInfo), controlMapper);
            _indexedByViewModelType.Add(typeof(TViewModel), controlMapper);
        }

        /// <summary>
        /// Keys are exact types, so a subclass of a registered layout type finds nothing; an
        /// unknown type gives null, and a null type throws ArgumentNullException.
        /// </summary>
        public IViewModelControlMapper GetByLayoutType(Type layoutType)
        {
            if (_indexedByLayoutModelType.ContainsKey(layoutType))
            {
                return _indexedByLayoutModelType[layoutType];
            }
            else
            {
                return null;
            }
        }

        public IViewModelControlMapper GetByViewModelType(Type viewModelType)
        {
            if (_indexedByViewModelType.ContainsKey(viewModelType))
            {
                return _indexedByViewModelType[viewModelType];
            }
            return null;
        }

        private readonly Dictionary<Type, IViewModelControlMapper> _indexedByLayoutModelType = new Dictionary<Type, IViewModelControlMapper>();
        private readonly Dictionary<Type, IViewModelControlMapper> _indexedByViewModelType = new Dictionary<Type, IViewModelControlMapper>();
    }
}
