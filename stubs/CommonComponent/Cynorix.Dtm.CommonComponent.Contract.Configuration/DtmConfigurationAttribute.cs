// Stand-in for the DTM component runtime's DtmConfigurationAttribute: marks a DTM's catalogue class; the path names the DTM's folder below the DTM root, the settings file is optional.
using System;

namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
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
