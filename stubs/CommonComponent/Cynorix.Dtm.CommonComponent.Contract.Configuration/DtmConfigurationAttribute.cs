// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System;

namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{

    /// <summary>Marks a DTM's catalogue class; the path names the DTM's folder below the DTM root, the settings file is optional.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class DtmConfigurationAttribute : Attribute
    {
        public DtmConfigurationAttribute(string dtmPath = null, string settingsFile = null)
        {
            DtmPath = dtmPath;
            SettingsFile = settingsFile;
        }

        public string DtmPath { get; }

        public string SettingsFile { get; }
    }
}
