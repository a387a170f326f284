/*
 * Exposes a role-restricted set of device-model services through get-only auto-properties, so each
 * one can be assigned only during construction. DeviceModelFacadeBase.CreateDeviceModelRoleAccess
 * builds a new instance from each non-null core it gets back.
 */
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.IO;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade
{
    public partial class DeviceModelRoleAccessFacade : IDeviceModelRoleAccess
    {
        public IDeviceData DeviceData { get; }

        public IInstanceData InstanceData { get; }

        public ICommandFunction CommandFunction { get; }

        public INetworkData NetworkData { get; }

        public IProcessData ProcessData { get; }

        public IComparison Comparison { get; }

        public IReporting Reporting { get; }
    }
}
