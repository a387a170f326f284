/*
 * Holds shared constants as nested members: a dataset state enumeration, a DTM lifecycle state
 * enumeration and an update-reason code; the class itself has no fields and its constructor does
 * nothing.
 */
using System;

namespace ACT20MParameterInput.DtmIntegration
{
    public class Constants
    {
        public Constants()
        {
        }

        public enum DataSetState
        {
            Default,
            ValidModified,
            InvalidModified,
            AllDataLoaded
        }

        public class UpdateReason
        {
            public const Int32 DtmStatusChanged = 1;
        }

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
        }
    }
}
