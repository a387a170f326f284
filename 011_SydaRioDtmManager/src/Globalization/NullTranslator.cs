/*
 * Returns every token wrapped in parentheses without any lookup, so "Save" becomes "(Save)";
 * ResourceProvider hands one out for any module with no registered translator, and it only stores
 * the module name and culture it is given.
 */
using System;
using System.Globalization;
using System.Threading;

namespace SydaRio.DtmManager.Globalization
{
    internal class NullTranslator : IResourceTranslator
    {
        public NullTranslator(string resourceModule)
            : this(resourceModule, Thread.CurrentThread.CurrentUICulture)
        {
        }

        public NullTranslator(string resourceModule, CultureInfo culture)
        {
            this.ResourceModule = resourceModule;
            this.CurrentCulture = culture;
        }

        public event EventHandler CurrentCultureChanged;

        public string ResourceModule { get; private set; }

        public CultureInfo CurrentCulture { get; set; }

        public string TranslateString(string token)
        {
            // A null token yields "()".
            return "(" + (token ?? string.Empty) + ")";
        }

        public string TranslateString(string token, CultureInfo culture)
        {
            return this.TranslateString(token);
        }
    }
}
