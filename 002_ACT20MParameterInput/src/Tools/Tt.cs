namespace ACT20MParameterInput.Tools
{
    /// <summary>
    /// Ids of the observe page's texts in the DTM's text resources (taken as MyTxtId), in a range
    /// of their own above the other text ids.
    /// </summary>
    internal enum Tt : ushort
    {
        TXT_PROCESS_VALUES = 3000,
        TXT_INPUT = 3001,
        TXT_OUTPUT = 3002,
        TXT_POWER_ONLY = 3003,
        TP_GROUPBOX_PROCVALUES = 3004,
        TP_LABEL_POWER = 3005,
    }
}
