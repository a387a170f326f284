/*
 * Exposes, as an exported culture provider, a map from culture to string that is built by
 * reflection over the static string properties of a language resources class, turning each
 * property name into a culture name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using OEMFDTContainer.Application.OEMLogicInterfaces;

namespace WIManager.OEMLogic
{
    [Export(typeof(IApplicationCultureProvider))]
    public class ApplicationCultureProvider : IApplicationCultureProvider
    {
        private Dictionary<CultureInfo, string> _applicationSupportedCultures;

        public Dictionary<CultureInfo, string> ApplicationSupportedCultures
        {
            get
            {
                // Filled only on the first read; later reads return the same cached dictionary.
                if (_applicationSupportedCultures == null)
                {
                    _applicationSupportedCultures = new Dictionary<CultureInfo, string>();
                    RetriveAllDefinedLanguagesInResourceFile();
                }

                return _applicationSupportedCultures;
            }
        }

        private void RetriveAllDefinedLanguagesInResourceFile()
        {
            var languageProperties = typeof(OEMResources.Resources.Languages).GetProperties(
                System.Reflection.BindingFlags.Public |
                System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.Static);

            foreach (var p in languageProperties)
            {
                if (p.PropertyType == typeof(string))
                {
                    string propertyName = p.Name;

                    // For example, a property named en_US becomes the culture name en-US.
                    string key = propertyName.Replace('_', '-');
                    // The null target works because only static properties were requested.
                    var languageEntry = p.GetValue(null, null);
                    // GetCultureInfo throws for an unknown culture name, and Add throws when two
                    // properties map to the same culture.
                    _applicationSupportedCultures.Add(CultureInfo.GetCultureInfo(key), languageEntry.ToString());
                }
            }
        }
    }
}
