/*
 * Maps module names to registered translators and resolves ResourceToken values through them:
 * constant tokens return their stored text, and other tokens go to the translator for their
 * module, or to a fresh NullTranslator when the module is unknown.
 */
using System.Collections.Generic;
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

        public IResourceTranslator GetDefaultTranslator()
        {
            return this.GetTranslator(string.Empty);
        }

        public IResourceTranslator GetTranslator(string resourceModule)
        {
            // Unknown modules get a new NullTranslator on each call and nothing is cached; a null
            // module name makes the dictionary throw.
            if (_translators.ContainsKey(resourceModule))
                return _translators[resourceModule];

            return new NullTranslator(resourceModule);
        }

        public string TranslateToken(ResourceToken token)
        {
            if (token == null)
                return null;

            if (token.IsConstant)
                return token.ConstantValue;

            var translator = this.GetTranslator(token.Module);
            if (translator != null)
                return translator.TranslateString(token.Token, translator.CurrentCulture);

            return "(" + (token.Token ?? string.Empty) + ")";
        }

        public string TranslateToken(ResourceToken token, CultureInfo culture)
        {
            if (token == null)
                return null;

            if (token.IsConstant)
                return token.ConstantValue;

            return this.GetTranslator(token.Module).TranslateString(token.Token, culture);
        }

        public void RegisterTranslator(IResourceTranslator translator)
        {
            // Dictionary.Add throws on a second translator with the same module name, so each
            // module can be registered only once.
            _translators.Add(translator.ResourceModule, translator);
        }
    }
}
