// Stand-in for the DTM component runtime's IDtmConfiguration: a DTM's catalogue part ([DtmConfiguration]): its identity and device types.
using System;
using System.Collections.Generic;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    public interface IDtmConfiguration
    {
        IdentityInfo DtmIdentity { get; }

        IEnumerable<CompatibleDatasetFormat> CompatibleDatasetFormats { get; }

        void Initialize(string dtmRootPath, IDtmCustomSettings customSettings, IDtmLogger dtmLogger);

        IEnumerable<TypeConfiguration> GetDeviceTypes(ProgressCallback progressCallback);

        TypeConfiguration GetDeviceType(Guid identifier);
    }
}
