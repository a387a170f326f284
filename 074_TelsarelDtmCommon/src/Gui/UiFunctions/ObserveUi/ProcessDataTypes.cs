namespace Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi
{
    /// <summary>
    /// Defines all types of IProcessDataUi.
    /// </summary>
    public enum ProcessDataTypes
    {
        /// <summary>
        /// IProcessDataUi is a value IProcessDataUi.
        /// </summary>
        Value,

        /// <summary>
        /// IProcessDataUi is an alarm IProcessDataUi.
        /// </summary>
        Alarm
    }
}
