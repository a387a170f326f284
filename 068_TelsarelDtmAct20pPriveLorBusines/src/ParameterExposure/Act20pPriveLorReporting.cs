using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using DeviceModelBase = Telsarel.Dtm.Common.BusinessLogic.DeviceModelBase;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// The DTM's reports: the offline and online parameter reports of the common reporting.
    /// </summary>
    public class Act20pPriveLorReporting : Reporting
    {
        public Act20pPriveLorReporting(DeviceModelBase deviceModel)
            : base(deviceModel)
        {
        }
    }
}
