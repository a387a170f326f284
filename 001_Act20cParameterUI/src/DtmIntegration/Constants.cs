/*
 * Integer codes and state enums for the DTM integration: an update reason, plus data set, DTM and
 * user role states.
 */
namespace Act20cParameterUI.DtmIntegration
{
    internal static class Constants
    {
        public static class UpdateReason
        {
            public const int DtmStatusChanged = 1;
        }

        /// <summary>
        /// Members here have no explicit values, so each enum in this class numbers from 0 in
        /// declaration order; inserting or reordering members shifts the numbers of later ones.
        /// </summary>
        public enum DataSetState
        {
            Default,
            
            ValidModified,
            
            InvalidModified,
            
            AllDataLoaded
        };

        public enum DtmState
        {
            Up,
            NewCreated,
            NewEnabled,
            ExistingCreated,
            Running,
            Configured,
            GoingOffline,
            Online,
            GoingOnline,
            Destroyed,
            CommunicationSet,
            Zombie,
            Aborted
        };
        
        public enum UserRole
        {
            Observer,
            Operator,
            Maintenance,
            PlanningEngineer,
            Administrator,
            OEMService
        };
    }
}
