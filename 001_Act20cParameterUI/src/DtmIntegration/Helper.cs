using System;
using System.Globalization;
using Act20cParameterUI.DtmIntegration.XmlEntities;

namespace Act20cParameterUI.DtmIntegration
{
    /// <summary>
    /// Shared helpers: the culture numbers are shown in, the DTM state read from the DTM info XML
    /// (IDTMBaseServices.GetDTMInfo), and number formatting by FormatId.
    /// </summary>
    internal static class Helper
    {
        public static CultureInfo CurrentCulture
        {
            get { return CultureInfo.CurrentCulture; }
        }

        /// <summary>
        /// True when the DTM info says Online, false for any other state, null when the XML cannot
        /// be read or names no state.
        /// </summary>
        public static bool? IsDtmOnline(string dtmInfoXml)
        {
            DtmInfo info = ReadDtmInfo(dtmInfoXml);
            if (info == null || string.IsNullOrEmpty(info.State))
            {
                return null;
            }

            return string.Equals(info.State, Constants.DtmState.Online.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        public static bool? IsObserver(string dtmInfoXml)
        {
            return HasUserRole(dtmInfoXml, Constants.UserRole.Observer);
        }

        public static bool? IsOperator(string dtmInfoXml)
        {
            return HasUserRole(dtmInfoXml, Constants.UserRole.Operator);
        }

        /// <summary>
        /// The value with as many decimals as the format asks for (None: as is), in CurrentCulture.
        /// </summary>
        public static string DoubleToString(double value, FormatId formatId)
        {
            if (formatId == FormatId.None)
            {
                return value.ToString(CurrentCulture);
            }

            int decimals = (int)formatId - (int)FormatId.FLOAT_X;
            return value.ToString("F" + decimals.ToString(CultureInfo.InvariantCulture), CurrentCulture);
        }

        private static bool? HasUserRole(string dtmInfoXml, Constants.UserRole role)
        {
            DtmInfo info = ReadDtmInfo(dtmInfoXml);
            if (info == null || string.IsNullOrEmpty(info.UserLevel))
            {
                return null;
            }

            Constants.UserRole userRole;
            if (!Enum.TryParse(info.UserLevel, true, out userRole))
            {
                return null;
            }

            return userRole == role;
        }

        private static DtmInfo ReadDtmInfo(string dtmInfoXml)
        {
            if (string.IsNullOrEmpty(dtmInfoXml))
            {
                return null;
            }

            try
            {
                return new XmlEntityDeserializer().ReadDtmStatusInfo(dtmInfoXml);
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }
    }
}
