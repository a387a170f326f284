/*
 * Icons to show: none, data set differs from the device, or disconnected.
 */
namespace Telsarel.Dtm.Common.Gui
{
    public enum FdtIcon
    {
        None = 0,

        DataSetUnequalDevice = 1,

        Disconnected = 2,
    }
}
