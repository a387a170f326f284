/*
 * Looks tokens up in a ResourceManager built from a given type, either for a settable current
 * culture or for a culture passed per call, and falls back to the parenthesised token when no
 * string is found. Setting the culture to a different value raises CurrentCultureChanged.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Threading;


namespace SydaRio.DtmManager.Globalization
{
    public class ResXResourceTranslator : IResourceTranslator
    {
        private readonly ResourceManager _resourceManager;

        private CultureInfo _currentCulture;

        public ResXResourceTranslator(string resourceModule, Type resourceSource, CultureInfo culture)
        {
            _resourceManager = new ResourceManager(resourceSource);

            // The setter runs here before anyone can subscribe, so the event raised for the first
            // culture reaches no handler.
            this.CurrentCulture = culture;
            this.ResourceModule = resourceModule;
        }

        public ResXResourceTranslator(string resourceModule, Type resourceSource)
            : this(resourceModule, resourceSource, Thread.CurrentThread.CurrentUICulture)
        {
        }

        public event EventHandler CurrentCultureChanged;

        public string ResourceModule { get; private set; }
        
        public CultureInfo CurrentCulture
        {
            get
            {
                return _currentCulture;
            }

            set
            {
                // The first assignment always counts as a change; after that, only a culture not
                // equal to the current one is stored and announced.
                if (_currentCulture == null || !_currentCulture.Equals(value))
                {
                    _currentCulture = value;
                    this.RaiseCurrentCultureChanged();
                }
            }
        }

        public string TranslateString(string token)
        {
            string translatedString = _resourceManager.GetString(token, this.CurrentCulture);
            // GetString returns null for a missing token, so "Open" with no entry gives "(Open)".
            if (translatedString == null)
                translatedString = "(" + (token ?? string.Empty) + ")";

            return translatedString;
        }

        public string TranslateString(string token, CultureInfo culture)
        {
            string translatedString = _resourceManager.GetString(token, culture);
            if (translatedString == null)
                translatedString = "(" + (token ?? string.Empty) + ")";

            return translatedString;
        }

        private void RaiseCurrentCultureChanged()
        {
            var theEvent = this.CurrentCultureChanged;
            if (theEvent != null)
                theEvent(this, EventArgs.Empty);
        }
    }
}
