using SydaRio.DtmManager.Parameter.Types.Core;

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

        /// <summary>
        /// Volatile properties of the scaled integer parameters: sub type, precision and long unit.
        /// </summary>
        public const ushort SubType = 101;
        public const ushort Precision = 102;
        public const ushort LongUnit = 103;
    }
}
