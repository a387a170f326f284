using System.Globalization;
using System.Resources;

namespace OEMResources.Resources
{
    /// <summary>
    /// The languages the OEM offers: one string per culture, named after the culture with '_' for '-'.
    /// </summary>
    public class Languages
    {
        private static ResourceManager _resourceManager;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (_resourceManager == null)
                {
                    _resourceManager = new ResourceManager("OEMResources.Resources.Languages", typeof(Languages).Assembly);
                }

                return _resourceManager;
            }
        }

        public static CultureInfo Culture { get; set; }

        public static string de_DE
        {
            get { return ResourceManager.GetString("de_DE", Culture); }
        }

        public static string en_US
        {
            get { return ResourceManager.GetString("en_US", Culture); }
        }
    }
}
