/*
 * Holds a resource token with its translated text and keeps that text current. The
 * translator-backed constructor translates at once and subscribes to CurrentCultureChanged. Each
 * later culture change re-translates and raises PropertyChanged for TranslatedValue. Constant
 * tokens keep their value and never subscribe, and Dispose detaches the handler.
 */
using System;
using System.ComponentModel;

namespace SydaRio.DtmManager.Globalization
{
    public class GuiResourceToken : ResourceToken, INotifyPropertyChanged, IDisposable
    {
        private string _translatedValue;
        private IResourceTranslator _translator;

        public GuiResourceToken(IResourceTranslator translator, string token)
            : base(translator.ResourceModule, token)
        {
            _translator = translator;
            // The translated value is assigned before subscribing, so PropertyChanged fires here
            // with no listener yet. The translator must be non-null, since the base call already
            // reads it.
            TranslatedValue = _translator.TranslateString(token);
            _translator.CurrentCultureChanged += HandleCultureChanged;
        }

        public GuiResourceToken(string constantValue)
            : base(constantValue)
        {
            TranslatedValue = constantValue;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void InvokePropertyChanged(string propertyName)
        {
            var eventHandler = PropertyChanged;
            if (eventHandler != null)
                eventHandler(this, new PropertyChangedEventArgs(propertyName));
        }

        public string TranslatedValue
        {
            get { return _translatedValue; }
            private set
            {
                _translatedValue = value;
                InvokePropertyChanged("TranslatedValue");
            }
        }

        private void HandleCultureChanged(object sender, EventArgs args)
        {
            TranslatedValue = _translator.TranslateString(Token);
        }

        public void Dispose()
        {
            if (_translator != null)
            {
                // Removing the handler drops the translator's reference to this token, and
                // clearing the field makes a second Dispose, or one on a constant token, do
                // nothing.
                _translator.CurrentCultureChanged -= HandleCultureChanged;
                _translator = null;
            }
        }
    }
}
