using System.Collections.Generic;
using static Fdt.UserInfo;

namespace Telsarel.Core.Shared
{
    /// <summary>
    /// Page and custom-action IDs form one shared number space from 0 to 13, with 26 and 27 further
    /// down, so a new ID must not reuse any of these values.
    /// </summary>
    public static class Constant
    {
        #region Page Function IDs

        public const int OfflinePageFunctionId = 0;
        public const int OnlinePageFunctionId = 1;
        public const int ComparePageFunctionId =2;
        public const int ObservePageFunctionId = 3;
        public const int SetDeviceAddressPageFunctionId = 4;
        public const int DiagnosisPageFunctionId = 5;
        public const int LoadDefaultFunctionId = 6;
        public const int StationDataPageFunctionId = 7;
        public const int ConfigurationPageFunctionId = 8;
        public const int AddressTablePageFunctionId = 9;

        public const int CustomActionEdit = 10;
        public const int CustomActionLoadFromDevice = 11;
        public const int CustomActionStoreToDevice = 12;
        public const int CustomActionLogTrendData = 13;

        /// <summary>
        /// Several accounts share one level here: Maintenance maps to Operator, and both
        /// PlanningEngineer and Administrator map to Engineer.
        /// </summary>
        public static Dictionary<UserAccount, UserLevel> UserAccountUserLevelMapping = new Dictionary<UserAccount, UserLevel>()
        {
            { UserAccount.Observer, UserLevel.Observer },
            { UserAccount.Operator, UserLevel.Operator },
            { UserAccount.Maintenance, UserLevel.Operator },
            { UserAccount.PlanningEngineer, UserLevel.Engineer },
            { UserAccount.Administrator, UserLevel.Engineer }
        };

        /// <summary>
        /// Heartbeat period passed to whoever schedules the heartbeat; the unit is set by that
        /// consumer.
        /// </summary>
        public const int HeartbeatInterval = 1010;

        public const int ResetFactoryFunctionId = 26; // FctIdResetFactory

        public const int SimulationPageFunctionId = 27; // FctIdSim

        #endregion
    }
}
