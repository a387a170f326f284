/*
 * Names ten operation modes, among them direct, block, offline, expert and connection.
 */
namespace SydaRio.DtmManager.Gui
{
    public enum OperationMode
    {
        DirectMode,
        BlockMode,
        PageOrientedBlockMode,
        Compare,
        ConfigMode,
        Offline,
        Expert,
        IODD,
        Parameterization,
        Connection
    }
}
