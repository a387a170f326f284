/*
 * Maps module names to registered translators and turns resource tokens into strings. Constant
 * tokens return their fixed value. Other tokens go to their module's translator, or to a new
 * NullTranslator when the module is unregistered, and the result is passed through string.Format
 * with the token's arguments.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace SydaRio.DtmManager.Globalization
{
    public class ResourceProvider : IResourceProvider
    {
        private readonly Dictionary<string, IResourceTranslator> _translators;

        public ResourceProvider()
        {
            _translators = new Dictionary<string, IResourceTranslator>();
        }

        #region IResourceProvider Members

        public IResourceTranslator GetDefaultTranslator()
        {
            return GetTranslator(ResourceToken.DefaultModule);
        }

        public IResourceTranslator GetTranslator(string resourceModule)
        {
            // A null module name throws ArgumentNullException from the dictionary.
            if (_translators.ContainsKey(resourceModule))
                return _translators[resourceModule];

            // The fallback is not stored, so each call builds a new one whose culture is the
            // calling thread's current UI culture.
            return new NullTranslator(resourceModule);
        }

        public string TranslateToken(ResourceToken token)
        {
            if(token == null)
                return null;

            if (token.IsConstant)
                return token.ConstantValue;

            Debug.Assert(token.Token != null);

            var translator = GetTranslator(token.Module);
            // This overload uses the translator's own CurrentCulture rather than the thread's, so
            // a registered translator's culture setting governs it.
            return TranslateToken(translator, token, translator.CurrentCulture);
        }

        public string TranslateToken(ResourceToken token, CultureInfo culture)
        {
            if (token == null)
                return null;

            if (token.IsConstant)
                return token.ConstantValue;

            Debug.Assert(token.Token != null);

            return TranslateToken(GetTranslator(token.Module), token, culture);
        }

        #endregion

        public void RegisterTranslator(IResourceTranslator translator)
        {
            // Dictionary.Add throws ArgumentException if a translator for the same module is
            // already registered.
            _translators.Add(translator.ResourceModule, translator);
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "System.String.Format(System.String,System.Object[])", Justification = "The nunl translator is only used to help with debugging and test.")]
        private static string TranslateToken(IResourceTranslator translator, ResourceToken token, CultureInfo culture)
        {
            // For example, "Port {0} busy" with Args { 3 } gives "Port 3 busy". NullTranslator
            // output skips formatting, and string.Format throws FormatException when the
            // placeholders exceed the argument count.
            string translated = translator.TranslateString(token.Token, culture);

            // bypass the Format call if translator is Null
            if (translator is NullTranslator)
                return translated;

            // if no arguments specified for parametrized string just return the translated string
            if (token.Args == null)
                return translated;

            // translate the string
            return string.Format(translated, token.Args);
        }
    }
}
