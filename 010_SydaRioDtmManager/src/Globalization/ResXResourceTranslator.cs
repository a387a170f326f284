using System;
using System.Globalization;
using System.Resources;
using System.Threading;

namespace SydaRio.DtmManager.Globalization
{
    /// <summary>
    /// Looks up tokens through a ResourceManager built from resourceSource. A missing entry becomes
    /// "(token)" instead of an exception.
    /// </summary>
    public class ResXResourceTranslator : IResourceTranslator
    {
        private readonly ResourceManager _resourceManager;
        private CultureInfo _currentCulture;

        public ResXResourceTranslator(string resourceModule, Type resourceSource, CultureInfo culture)
        {
            _resourceManager = new ResourceManager(resourceSource);
            // No handler can be attached during construction, so this first assignment notifies
            // nobody.
            CurrentCulture = culture;
            ResourceModule = resourceModule;
        }

        public ResXResourceTranslator(string resourceModule, Type resourceSource)
            : this(resourceModule, resourceSource, Thread.CurrentThread.CurrentUICulture)
        {
        }

        public event EventHandler CurrentCultureChanged;

        public string ResourceModule { get; private set; }

        public CultureInfo CurrentCulture
        {
            get { return _currentCulture;}
            set
            {
                // The event fires only on an actual change. The first assignment always counts as
                // one.
                if(_currentCulture == null || !_currentCulture.Equals(value))
                {
                    _currentCulture = value;
                    RaiseCurrentCultureChanged();
                }
            } 
        }

        public string TranslateString(string token)
        {
            // Reads CurrentCulture at call time, so a culture change affects every later lookup.
            var translated = _resourceManager.GetString(token, CurrentCulture);

            // translate resource tokens to null into an easy to spot representation
            // no exception should be raised as a null value has been substituted and no information is being lost
            if(translated == null)
                translated = "(" + (token ?? string.Empty) + ")";

            return translated;
        }

        /// <summary>
        /// Uses the given culture only for this call. CurrentCulture is not changed and no event is
        /// raised.
        /// </summary>
        public string TranslateString(string token, CultureInfo culture)
        {
            var translated = _resourceManager.GetString(token, culture);

            // translate resource tokens to null into an easy to spot representation
            // no exception should be raised as a null value has been substituted and no information is being lost
            if(translated == null)
                translated = "(" + (token ?? string.Empty) + ")";

            return translated;
        }

        private void RaiseCurrentCultureChanged()
        {
            var eventHandler = CurrentCultureChanged;
            if(eventHandler != null)
                eventHandler(this, EventArgs.Empty);
        }
    }
}
