/*
 * Delegate type that turns a typed value into raw bytes of a given length.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.BusMapping
{
    public delegate byte[] ConvertFromTargetType<in TOriginalType>(TOriginalType value, uint length);
}
