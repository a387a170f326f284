// Stand-in for the DTM component runtime's DtmConfigurationAttribute: marks a DTM's catalogue class; the path names the DTM's folder below the DTM root.
using System;

namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class DtmConfigurationAttribute : Attribute
    {
        public DtmConfigurationAttribute(string dtmPath = null)
        {
            DtmPath = dtmPath;
        }

        public string DtmPath { get; }
    }
}
