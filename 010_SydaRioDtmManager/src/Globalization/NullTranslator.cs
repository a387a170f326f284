/*
 * Fallback translator for modules that have no registered translations: instead of looking a token
 * up, it wraps it in parentheses, so "Save" becomes "(Save)" and a null token becomes "()".
 */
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
            ResourceModule = resourceModule;
            CurrentCulture = culture;
        }

        /// <summary>
        /// Subscriptions are discarded, so this event never fires and setting CurrentCulture
        /// notifies nobody.
        /// </summary>
        public event System.EventHandler CurrentCultureChanged
        {
            add {}
            remove {}
        }

        public string ResourceModule { get; private set; }

        public CultureInfo CurrentCulture { get; set; }

        public string TranslateString(string token)
        {
            return "(" + (token ?? string.Empty) + ")";
        }

        public string TranslateString(string token, CultureInfo culture)
        {
            return TranslateString(token);
        }
    }
}
