/*
 * Fixed identifiers and patterns for three device variants: the DTM id, device type ids (as
 * strings and as parsed Guids), dataset format ids, and regular expressions for device names and
 * revisions, whose string forms DtmConfiguration passes into its device type entries.
 */
using System;

namespace Telsarel.Dtm.Act20cCM.Configuration
{
    /// <summary>
    /// Constant values for the DTM
    /// </summary>
    public static class Constants
    {
        public const string DtmId = "fc09b43d-c591-4eed-9f2e-1981e5ceba7f";

        public const string DeviceTypeIdCmt10A = "f924b911-9e28-449b-b20c-192d506be392";
        public const string DeviceTypeIdCml10A = "4aa5808d-ee17-4adb-8dfe-2be09a265f1c";
        public const string DeviceTypeIdCmt60A = "7af3e818-008b-4a58-9cac-84e6e5b88977";

        /// <summary>
        /// Parsed the first time the class is used, so a malformed string would make type
        /// initialization throw.
        /// </summary>
        public static readonly Guid Cmt10DeviceTypeId = new Guid(DeviceTypeIdCmt10A);
        public static readonly Guid Cml10DeviceTypeId = new Guid(DeviceTypeIdCml10A);
        public static readonly Guid Cmt60DeviceTypeId = new Guid(DeviceTypeIdCmt60A);

        public const string DatasetFormatIdCmt10A = "f932766f-fc8d-492c-b62a-f7bbbc2bb17c";
        public const string DatasetFormatIdCml10A = "8e08210a-210c-4576-b7b1-ba34bb34bd38";
        public const string DatasetFormatIdCmt60A = "65A998FA-67C3-4A27-B9A2-0C1BC06CC627";

        /// <summary>
        /// Each pattern needs text after the last hyphen: ACT20C-CMT-10-AO-RC-X matches, but the
        /// bare name does not.
        /// </summary>
        public const string DeviceTypeNameRegexCmt10A = @"^ACT20C-CMT-10-AO-RC-.+$";
        public const string DeviceTypeNameRegexCml10A = @"^ACT20C-CML-10-AO-RC-.+$";
        public const string DeviceTypeNameRegexCmt60A = @"^ACT20C-CMT-60-AO-RC-.+$";

        /// <summary>
        /// Major 1 or 2 with any minor and patch: 2.13.0 matches, 3.0.0 fails. The CML pattern
        /// accepts only 1.0.x.
        /// </summary>
        public const string DeviceTypeVersionRegexCmt10A = @"^[1-2]\.[0-9]+\.[0-9]+$";
        public const string DeviceTypeVersionRegexCml10A = @"^1\.0\.[0-9]+$";
        public const string DeviceTypeVersionRegexCmt60A = @"^[1-2]\.[0-9]+\.[0-9]+$";
    }
}
