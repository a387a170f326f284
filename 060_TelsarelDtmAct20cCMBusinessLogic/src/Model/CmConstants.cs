using SydaRio.DtmManager.Parameter.Types.Core;
using Telsarel.Dtm.Act20cCM.Shared.Definitions;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic.Model
{
    /// <summary>
    /// Parameter and property ids the dependency rules address.
    /// </summary>
    internal static class CmConstants
    {
        public static class Parameters
        {
            /// <summary>
            /// Parameters of the current output.
            /// </summary>
            public static class COParameters
            {
                public const string AORange = ParameterIds.AORange;
            }
        }

        public static class ParameterProperties
        {
            public static class Common
            {
                /// <summary>
                /// An enumeration parameter keeps the value of its selected entry in its value property.
                /// </summary>
                public const ushort SelectedValue = PropertyIds.Value;
            }
        }
    }
}
