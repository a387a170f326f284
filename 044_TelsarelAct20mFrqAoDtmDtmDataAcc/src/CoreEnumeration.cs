namespace Telsarel.Act20mFrqAoDtm.Dtm.DataAccess
{
    /// <summary>
    /// Enumerations of the device's parameters, numbered as the data model's enum entries.
    /// </summary>
    public class CoreEnumeration
    {
        /// <summary>
        /// Unit of the frequency input (data item di_input_unit).
        /// </summary>
        public enum InputUnit
        {
            Hz = 0,
            Rpm = 1,
            Sec = 2
        }
    }
}
