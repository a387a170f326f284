/*
 * Base for parameter controls that holds a label, an id and enabled/read-only flags, each changed
 * through the base SetProperty. Update copies these from a ParameterUiInfo. Derived controls
 * override Update, call this version for the shared fields and then apply their own value.
 * CurrentCulture and ResourceProvider are plain properties that are assigned from outside.
 */
using System.ComponentModel;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Gui.ViewModel;
using SydaRio.DtmManager.Gui;
using System.Globalization;

namespace SydaRio.DtmManager.Gui.ViewModel
{
    public abstract class ControlViewModel : ViewModelElement
    {
        private string _label;
        private bool _readOnly;
        private bool _enabled = true;
        private string _id;

        /// <summary>
        /// The field starts at true, but this constructor sets Enabled to false, so a new control
        /// stays disabled until an Update supplies Enabled. Label starts as an empty string rather
        /// than null.
        /// </summary>
        protected ControlViewModel()
        {
            Label = string.Empty;
            Enabled = false;
            ReadOnly = false;
        }

        public bool Enabled
        {
            get 
            { 
                return _enabled; 
            }
            
            set
            {
                SetProperty(ref _enabled, value, PropertyNames.Enabled);
            }
        }

        public bool ReadOnly
        {
            get 
            { 
                return _readOnly; 
            }
            
            set
            {
                SetProperty(ref _readOnly, value, PropertyNames.ReadOnly);
            }
        }

        public string Label
        {
            get 
            { 
                return _label; 
            }
            
            set
            {
                SetProperty(ref _label, value, PropertyNames.Label);
            }
        }

        public string Id
        {
            get 
            { 
                return _id; 
            }
            
            set
            {
                SetProperty(ref _id, value, PropertyNames.Id);
            }
        }

        public CultureInfo CurrentCulture { get; set; }

        internal Globalization.IResourceProvider ResourceProvider { get; set; }

        #region PropertyNames

        /// <summary>
        /// Declared new to hide the base class's PropertyNames; it holds the names passed to
        /// SetProperty by the properties above.
        /// </summary>
        public new static class PropertyNames
        {
            public const string Enabled = "Enabled";

            public const string ReadOnly = "ReadOnly";

            public const string Label = "Label";

            public const string Id = "Id";
        }
    
        #endregion

        #region Update/Data Updates

        /// <summary>
        /// A null argument leaves every property unchanged. Label is always copied, even when it is
        /// null. Enabled and ReadOnly are nullable and are applied only when they carry a value, so
        /// a message with Enabled = null keeps the current flag.
        /// </summary>
        public virtual void Update(ParameterUiInfo parameterUiInfo)
        {
            if (parameterUiInfo == null)
            {
                return;
            }

            Label = parameterUiInfo.Label;
            if (parameterUiInfo.Enabled.HasValue)
            {
                Enabled = parameterUiInfo.Enabled.Value;
            }
            if (parameterUiInfo.ReadOnly.HasValue)
            {
                ReadOnly = parameterUiInfo.ReadOnly.Value;
            }
        }

        #endregion
    }
}
