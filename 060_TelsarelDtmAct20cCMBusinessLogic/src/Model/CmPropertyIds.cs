using SydaRio.DtmManager.Parameter.Types.Core.PropertyDefinition;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic.Model
{
    /// <summary>
    /// Defines property ids.
    /// </summary>
    internal static class CmPropertyIds
    {
        /// <summary>
        /// Property id for the scaled value; the value is a fixed id and must stay unchanged.
        /// </summary>
        public const ushort ScaledValue = 100;
    }
}
