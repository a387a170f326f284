namespace ACT20MParameterInput
{
    internal partial class MyDtmController
    {
        /// <summary>
        /// Ids of the pages' texts in the DTM's text resources (TranslateText((UInt16)id)), in a range
        /// of their own above the DefaultStrings and ResourceId ids.
        /// </summary>
        public enum LANGUAGE_ID
        {
            DIAGNOSE_BIN0 = 2000,
            DIAGNOSE_BIN1 = 2001,
            DIAGNOSE_BIN2 = 2002,
            DIAGNOSE_BIN3 = 2003,
            DIAGNOSE_BIN4 = 2004,
            DIAGNOSE_BIN5 = 2005,
            DIAGNOSE_DIAGNOSIS = 2006,
            DIAGNOSE_EXTENDED_ERRORS = 2007,
            DIAGNOSE_EXTENDED_ERRORS_TOOLTIP = 2008,
            DIAGNOSE_FN_CHECK = 2009,
            DIAGNOSE_HI_ERROR = 2010,
            DIAGNOSE_INFO_ERRORS = 2011,
            DIAGNOSE_INPUT_STATES = 2012,
            DIAGNOSE_LO_ERROR = 2013,
            DIAGNOSE_MAINT_REQUIRED = 2014,
            DIAGNOSE_MEASUREMENT_TYP = 2015,
            DIAGNOSE_NAMUR_RANGE = 2016,
            DIAGNOSE_NORMAL_OPERATION = 2017,
            DIAGNOSE_OUTPUT_STATES = 2018,
            DIAGNOSE_SENSOR_TYP = 2019,
            DIAGNOSE_TAG = 2020,
            DIAGNOSE_TOOLTIP = 2021,
        }
    }
}
