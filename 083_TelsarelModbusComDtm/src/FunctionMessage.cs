using Telsarel.Core.Shared;

namespace Telsarel.ModbusCom.Dtm
{
    /// <summary>
    /// Function ids whose user interface messages this DTM handles beyond the core's pages.
    /// </summary>
    public static class FunctionMessage
    {
        /// <summary>
        /// The reset-to-factory page (26) sends the offline handler's reset topic; the offline page ids 0
        /// and 8 are registered by the core already.
        /// </summary>
        public const int OfflineMessage = Constant.ResetFactoryFunctionId;
    }
}
