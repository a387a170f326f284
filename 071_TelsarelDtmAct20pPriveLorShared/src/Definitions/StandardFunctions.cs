namespace Telsarel.Dtm.Act20pPriveLor.Shared.Definitions
{
    /// <summary>
    /// Ids of the DTM's user interface functions: the device model lists them in its function
    /// menu, and the GUI's [DtmUserInterfaceFunction] classes carry the same ids.
    /// </summary>
    public static class StandardFunctions
    {
        /// <summary>Offline parameterization.</summary>
        public const int Configuration = 5;

        /// <summary>Online parameterization.</summary>
        public const int OnlineParameterization = 6;

        public const int Simulation = 7;

        public const int CalibrationForAdvancedUsers = 8;

        public const int ProcessObservation = 9;

        public const int CompareOnline = 10;
    }
}
