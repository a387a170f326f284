/*
 * Connection state: disconnected, or connected and either synced or not.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    public enum SyncState
    {
        Disconnected, 
        ConnectedNotSynced, 
        ConnectedSynced
    }
}
