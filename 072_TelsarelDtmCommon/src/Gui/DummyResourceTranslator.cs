/*
 * Satisfies IResourceTranslator without holding any resources: culture-change subscriptions are
 * discarded, ResourceModule and CurrentCulture always read as null, and setting the culture has no
 * effect.
 */
using System;
using System.Globalization;
using SydaRio.DtmManager.Globalization;

namespace Telsarel.Dtm.Common.Gui
{
    /// <summary>
    /// Placeholder resource translator that provides no translations.
    /// </summary>
    public class DummyResourceTranslator : IResourceTranslator
    {
        #region IResourceTranslator implementation

        /// <summary>
        /// Empty accessors never store a handler, so subscribers are never notified of culture
        /// changes.
        /// </summary>
        public event EventHandler CurrentCultureChanged
        {
            add { }
            remove { }
        }
        public string ResourceModule
        {
            get { return null; }
        }
        public CultureInfo CurrentCulture
        {
            get { return null; }
            set { }
        }
        public string TranslateString(string token)
        {
            throw new NotImplementedException();
        }
        public string TranslateString(string token, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
