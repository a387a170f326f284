/*
 * Implements IResourceTranslator as a placeholder: culture and event members do nothing,
 * CurrentCulture is always null, and both TranslateString overloads throw NotSupportedException.
 */
using System;
using SydaRio.DtmManager.Globalization;
using System.Globalization;

namespace Telsarel.Dtm.Common.Gui
{
    public class DummyResourceTranslator : IResourceTranslator
    {
        public event EventHandler CurrentCultureChanged
        {
            add { }
            remove { }
        }

        public CultureInfo CurrentCulture
        {
            get { return null; }
            set { }
        }

        public string ResourceModule
        {
            // Null module, so GetDefaultTranslator's empty-string lookup never selects this
            // translator.
            get { return default(string); }
        }

        public string TranslateString(string token)
        {
            throw new NotSupportedException();
        }

        public string TranslateString(string token, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class Dummy
    {
    }
}
