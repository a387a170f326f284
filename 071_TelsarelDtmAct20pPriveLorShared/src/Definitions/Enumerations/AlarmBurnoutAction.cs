namespace Telsarel.Dtm.Act20pPriveLor.Shared.Definitions.Enumerations
{
    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("T4", "x")]
    public enum AlarmBurnoutAction: int
    {
        /// <summary>
        /// Burnout Alarms are not used.
        /// </summary>
        None = 0,
        /// <summary>
        /// Burnout is like a High Alarm > Alarm Trip Temperature, if condition remains for longer than Time Delay.
        /// </summary>
        AlarmTripped = 1,
        /// <summary>
        /// Burnout is like a High Alarm > Alarm Trip Temperature, if condition remains for longer than Time Delay, then the Alarm will “Trap” and remain active until normal operation is restored and the Burnout Flag read.
        /// </summary>
        AlarmFrozen = 2
    }

    [GeneratedCode("T4", "x")]
    public static class AlarmBurnoutActionValues
    {

        /// <summary>
        /// Burnout Alarms are not used.
        /// </summary>
        public const System.Int32 None = 0;

        /// <summary>
        /// Burnout is like a High Alarm > Alarm Trip Temperature, if condition remains for longer than Time Delay.
        /// </summary>
        public const System.Int32 AlarmTripped = 1;

        /// <summary>
        /// Burnout is like a High Alarm > Alarm Trip Temperature, if condition remains for longer than Time Delay, then the Alarm will “Trap” and remain active until normal operation is restored and the Burnout Flag read.
        /// </summary>
        public const System.Int32 AlarmFrozen = 2;
    }
}
