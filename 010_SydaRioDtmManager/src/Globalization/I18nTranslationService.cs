using System;
using System.Globalization;

namespace SydaRio.DtmManager.Globalization
{
    /// <summary>
    /// Provides an interface to the resource translation service.
    /// </summary>
    public interface IResourceProvider 
    {
        /// <summary>
        /// Gets the global translator ("Global" module), using the DTM's culture.
        /// </summary>
        /// <returns></returns>
        IResourceTranslator GetDefaultTranslator();

        /// <summary>
        /// Gets the translator for the specified module, using a default culture.  If the module
        /// is not a valid module a translator with the "Global" resource module is
        /// returned.
        /// </summary>
        /// <param name="resourceModule">The resource module to be translated.</param>
        /// <returns>A translator for the specified resource module.</returns>
        IResourceTranslator GetTranslator(string resourceModule);

        /// <summary>
        /// Translates the specified resource token string using the "Global" module, using the DTM's culture.
        /// </summary>
        /// <param name="token">The resource token to be translated.</param>
        /// <returns>The translated string.</returns>
        string TranslateToken(ResourceToken token);

        /// <summary>
        /// Translates the specified resource token string using the "Global" module
        /// using the specified resource culture.
        /// </summary>
        /// <param name="token">The resource token to be translated.</param>
        /// <param name="culture">The resource culture.</param>
        /// <returns>The translated string for the specified resource token.</returns>
        string TranslateToken(ResourceToken token, CultureInfo culture);
    }

    /// <summary>
    /// Provides a hierarchical support for resource modules/cultures.  The Default
    /// module/locales are used when a token or culture is missing within a module.
    /// </summary>
    public interface IResourceTranslator
    {
        /// <summary>
        /// Gets or sets the current culture for this resource translator.  If this resource translator
        /// refers to a child translator, setting the culture will only act as an override for the
        /// scoped child translator.  Clearing (the set value is null) will revert back to defaults.
        /// </summary>
        CultureInfo CurrentCulture { get; set; }

        /// <summary>
        /// Gets the resource module for this resource translator.
        /// </summary>
        string ResourceModule { get; }

        /// <summary>
        /// Translates the specified resource token string using this translator's culture and module
        /// resources, and the Default module.
        /// </summary>
        /// <param name="token">The resource token to be translated</param>
        /// <returns>The translated string.</returns>
        string TranslateString(string token);

        /// <summary>
        /// Translates the specified resource token string using the specified resource
        /// culture along with this translator's module, then Default module.
        /// </summary>
        /// <param name="token">The resource token to be translated</param>
        /// <param name="culture">The resource culture.</param>
        /// <returns>The translated string for the specified resource token.</returns>
        string TranslateString(string token, CultureInfo culture);

        /// <summary>
        /// Indicates that the translator's culture has changed.
        /// </summary>
        event EventHandler CurrentCultureChanged;
    }
}
